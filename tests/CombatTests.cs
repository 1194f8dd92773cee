/*
 * Tests combat in the Game scene by opening it through Host, running frames and checking the
 * torpedo, auto-aim, warning lamp, warning sound and a bot's way points. Contacts are faked by
 * sending OnTriggerEnter with the Collider of a named scene object, which GameObject.SendMessage
 * delivers to private handlers too. Each test begins from the reset done in the SceneTest
 * constructor, so values saved to PlayerPrefs before Host.Open are the only saved state the scene
 * sees.
 */
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest
{
    /// <summary>
    /// Looked up on every use, so after a second Host.Open it gives the torpedo of the new scene;
    /// FindObjectOfType returns the first match among active objects.
    /// </summary>
    static Torpeda Torpedo => Find<Torpeda>();

    [Fact]
    public void TheTorpedoRunsForwardTurningBackToItsLaunchPitch()
    {
        Host.Open("Game");
        Assert.Equal(0, Torpedo.transform.eulerAngles.x, 3);
        Assert.Equal(20, Torpedo.transform.eulerAngles.y, 3);
        Assert.Equal(1, Torpedo.airParticles.main.gravityModifierMultiplier);
        Vector3 start = Torpedo.transform.position;

        Host.Frames(10);
        Assert.InRange(Torpedo.transform.eulerAngles.x, 1, 9);
        Vector3 moved = Torpedo.transform.position - start;
        Assert.InRange(moved.magnitude, 9, 11);
        // A 20 degree yaw points forward at roughly x 0.34 and z 0.94, so the run should go
        // further in z than in x, and a nose-down pitch between 1 and 9 degrees should take it
        // downward.
        Assert.True(moved.y < 0 && moved.x > 0 && moved.z > moved.x);

        // The callback places the torpedo at y -57 in the reopened scene; there the trail's
        // gravity multiplier is expected to be 0 rather than the 1 seen at launch.
        Host.Open("Game", () => Torpedo.transform.position = new Vector3(0, -57, 0));
        Assert.Equal(0, Torpedo.airParticles.main.gravityModifierMultiplier);
    }

    [Fact]
    public void AtTheWaterSurfaceTheTorpedoLevelsOffOneBelowIt()
    {
        Host.Open("Game");
        // Entering the water's trigger is simulated directly; the 100 frames then give the pitch
        // time to settle level.
        Torpedo.gameObject.SendMessage("OnTriggerEnter", Collider("water"));
        Host.Frames(100);
        Assert.Equal(0, Torpedo.transform.forward.y, 2);
        // Precision 1 means y must round to -51.0 at one decimal place.
        Assert.Equal(-51, Torpedo.transform.position.y, 1);
        Assert.Equal(0, Torpedo.airParticles.main.gravityModifierMultiplier);
    }

    [Fact]
    public void AHitDamagesAnyShipButTheShooterAndExplodes()
    {
        Host.Open("Game");
        // Torpedo and trail are held in locals so the checks still reach them after the hit
        // destroys them.
        Torpeda torpedo = Torpedo;
        ParticleSystem trail = torpedo.airParticles;
        torpedo.gameObject.SendMessage("OnTriggerEnter", Collider("shipPlayer"));
        // Touching the shooter's own ship must leave the torpedo alive; the implicit bool is false
        // only for destroyed or null objects.
        Assert.True(torpedo);

        torpedo.gameObject.SendMessage("OnTriggerEnter", Collider("shipEnemy"));
        // Only the enemy loses health; the player's ship stays at 100.
        Assert.Equal(60, GameObject.Find("shipEnemy").GetComponent<Health>().currentHealth);
        Assert.Equal(100, GameObject.Find("shipPlayer").GetComponent<Health>().currentHealth);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        // The trail is expected to be detached from the torpedo with its emission off and, like
        // the torpedo, destroyed, which the implicit bool reports as false.
        Assert.Null(trail.transform.parent);
        Assert.False(trail.emission.enabled);
        Assert.False(trail);
        Assert.False(torpedo);
        Assert.Equal(1, Logged("play explosion at volume 1"));
    }

    [Fact]
    public void AutoAimTurnsTowardAnyShipButTheShooter()
    {
        Host.Open("Game");
        GameObject autoAim = Find<TorpedeAutoAim>().gameObject;
        autoAim.SendMessage("OnTriggerEnter", Collider("shipPlayer"));
        Host.Frames(5);
        // Five frames after the shooter's ship enters the aim trigger, the yaw must still be the
        // launch value of 20 degrees.
        Assert.Equal(20, Torpedo.transform.eulerAngles.y, 2);

        autoAim.SendMessage("OnTriggerEnter", Collider("shipEnemy"));
        Host.Frames(5);
        // With the enemy in range the yaw should have turned by 1 to 17 degrees.
        Assert.InRange(Torpedo.transform.eulerAngles.y, 21, 37);
    }

    [Fact]
    public void TheWarningLampBlinksEveryHalfSecondAndGoesDarkWhenDisabled()
    {
        Host.Open("Game");
        WarningLamp lamp = Find<WarningLamp>();
        Host.Frames(3, 0.2f);
        Assert.True(lamp.activeLamp.activeSelf);
        Host.Frames(1, 0.2f);
        Assert.False(lamp.activeLamp.activeSelf);

        // The lamp is switched on by hand and OnDisable is sent directly, because SetActive here
        // calls no OnDisable; the handler must switch the lamp off.
        lamp.activeLamp.SetActive(true);
        lamp.gameObject.SendMessage("OnDisable");
        Assert.False(lamp.activeLamp.activeSelf);
    }

    [Fact]
    public void AListedWarningSoundsEveryIntervalAtTheSavedVolume()
    {
        PlayerPrefs.SetFloat("sound", 0.5f);
        Host.Open("Game");
        WarningSound.Instance.AddWarning(WarningSound.WarningType.lowHp);
        // Adding the same warning twice must leave a single entry.
        WarningSound.Instance.AddWarning(WarningSound.WarningType.lowHp);
        Assert.Single(WarningSound.Instance.warnings);

        // With 1 as the second argument, 10 frames give no play and 12 more give two; the volume
        // 0.5 is the "sound" pref saved before the scene opened.
        Host.Frames(10, 1);
        Assert.Equal(0, Logged("play warning at volume 0.5"));
        Host.Frames(12, 1);
        Assert.Equal(2, Logged("play warning at volume 0.5"));

        // After removal, 20 more frames must add no play.
        WarningSound.Instance.RemoveWarning(WarningSound.WarningType.lowHp);
        Host.Frames(20, 1);
        Assert.Equal(2, Logged("play warning at volume 0.5"));
    }

    [Fact]
    public void ABotReachingItsWayPointHeadsForTheNext()
    {
        Host.Open("Game");
        BotAi bot = Find<BotAi>();
        Collider botCollider = bot.GetComponent<Collider>();
        // A dot product above 0.999 means the bot faces within about 2.6 degrees of the way point.
        void AssertHeadsFor(Transform point) =>
            Assert.True(Vector3.Dot(bot.transform.forward, (point.position - bot.transform.position).normalized) > 0.999f);

        // Each trigger message on a way point, sent with the bot's own collider, stands for the
        // bot arriving there; the bot should then alternate between points 0 and 1.
        bot.wayPoints[1].gameObject.SendMessage("OnTriggerEnter", botCollider);
        Host.Frames(1);
        AssertHeadsFor(bot.wayPoints[0]);

        bot.wayPoints[0].gameObject.SendMessage("OnTriggerEnter", botCollider);
        Host.Frames(1);
        AssertHeadsFor(bot.wayPoints[1]);

        bot.wayPoints[1].gameObject.SendMessage("OnTriggerEnter", botCollider);
        Host.Frames(1);
        AssertHeadsFor(bot.wayPoints[0]);
    }
}
