namespace Analytics
{
    /// <summary>
    /// Defines user's gender.
    /// </summary>
    public enum UserGender
    {
	    /// <summary>
	    /// Undefined gender.
	    /// </summary>
        None,

	    /// <summary>
	    /// Male.
	    /// </summary>
        Male,

	    /// <summary>
	    /// Female.
	    /// </summary>
        Female
    }

    /// <summary>
    /// Defines if event was succesfully recorded.
    /// </summary>
    public enum EventRecordStatus
    {
	    /// <summary>
	    /// Event recording failed. Event name doesn't exist.
	    /// </summary>
        Failed,

	    /// <summary>
	    /// Event has been recorded successfully.
	    /// </summary>
        Recorded,

	    /// <summary>
	    /// Event cannot be recorded. Unique events count has been exceeded for the level.
	    /// </summary>
        UniqueCountExceeded,

	    /// <summary>
	    /// Event cannot be recorded. Parameter count(parameter key count = 10 / parameter value count = 500) has been exceeded for one of the parameters.
	    /// </summary>
        ParamsCountExceeded,

	    /// <summary>
	    /// Unable to record event. Event has been logged too many times.
	    /// </summary>
        LogCountExceeded,

	    /// <summary>
	    /// Internet connection is not established, event will be recorded later, when connection is established.
	    /// </summary>
	    LoggingDelayed
    }

	    /// <summary>
	    /// Defines debug level.
	    /// </summary>
	    public enum LogLevel
	    {
		    /// <summary>
		    /// No logging.
		    /// </summary>
		    None,
		
		    /// <summary>
		    /// Log only critical errors.
		    /// </summary>
		    CriticalOnly,

		    /// <summary>
		    /// Log critical errors and track and log valid events.
		    /// </summary>
		    Debug,

		    /// <summary>
		    /// Log all events, no tracking.
		    /// </summary>
		    All
	    }
}
