namespace FyberPlugin
{
    /// <summary>
    /// male is 0, so an unset field reads as male rather than other.
    /// </summary>
    public enum UserGender
    {
        male, // the user is male
        female, // the user is female
        other // the user's gender is unknown/other
    }
    
    public enum UserSexualOrientation
    {
        straight, // the user is straight
        bisexual, // the user is bisexual
        gay, // the user is gay
        unknown // the user's sexual orientation is unknown
    }
    
    public enum UserEthnicity
    {
        /// <summary>
        /// ToString yields names exactly as written, such as middle_eastern.
        /// </summary>
        asian,
        black,
        hispanic,
        indian,
        middle_eastern,
        native_american,
        pacific_islander,
        white,
        other,
    }
    
    public enum UserMaritalStatus
    {
        single, // the user is single
        relationship, // the user is in a relationship
        married, // the user is married
        divorced, // the user is divorced
        engaged // the user is engaged
    }
    
    public enum UserEducation
    {
        /// <summary>
        /// other is 0 and thus the default, ahead of none.
        /// </summary>
        other,
        none,
        high_school,
        in_college,
        some_college,
        associates,
        bachelors,
        masters,
        doctorate
    }

    /// <summary>
    /// Names can't start with a digit, hence three_g.
    /// </summary>
    public enum UserConnection
    {
        wifi,
        three_g
    }
}
