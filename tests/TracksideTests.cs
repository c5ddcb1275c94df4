using MISANOR.OneClickCarCreator;
using UnityEngine;
using Xunit;
using ZENVOVIK;

public class TracksideTests
{
    [Fact]
    public void ACarRunningIntoTheAudienceMakesItScreamBleedFallAndThrowMeat()
    {
        Game.Start(5);
        Game.Frames(2);
        KillableAudience audience = Game.Find<KillableAudience>();
        CarController car = Game.Cars()[0];
        car.transform.position = audience.transform.position;
        car.GetComponent<Rigidbody>().velocity = 10f * car.transform.forward;
        // A fixed seed makes the roll give exactly two meat pieces.
        Random.InitState(18);
        Game.Frames(1);
        Assert.True(audience.GetComponent<AudioSource>().isPlaying);
        // The collider turns off after the hit, so the audience cannot be struck twice.
        Assert.False(audience.GetComponent<Collider>().enabled);
        Assert.Null(GameObject.Find("Audience") ?? GameObject.Find("Bip008"));
        Assert.True(GameObject.Find("Blood"));
        MeatPiece[] meat = GameObject.Find("_MEAT_PIECES").GetComponentsInChildren<MeatPiece>();
        Assert.Equal(2, meat.Length);
        Assert.All(meat, piece => Assert.True(piece.gameObject.activeSelf && piece.GetComponent<Rigidbody>().velocity.magnitude > 1f));
        // The blood is gone after 55 frames, and all meat is hidden 25 frames later.
        Game.Frames(55);
        Assert.Null(GameObject.Find("Blood"));
        Assert.False(audience.GetComponent<Collider>().enabled);
        Game.Frames(25);
        Assert.All(meat, piece => Assert.False(piece.gameObject.activeSelf));
    }

    [Fact]
    public void OnlyACarKillsTheAudienceMeatNeedsALuckyRollAndFarFromTheCameraItHides()
    {
        Game.Start(5);
        Game.Frames(2);
        KillableAudience audience = Game.Find<KillableAudience>();
        Vector3 place = audience.transform.position;
        // Moved 200 away, the audience hides and its collider turns off. Back in place, it shows
        // again.
        audience.transform.position = place + new Vector3(200f, 0f, 0f);
        Game.Frames(1);
        Assert.False(audience.GetComponent<Collider>().enabled);
        Assert.Null(GameObject.Find("Audience"));
        audience.transform.position = place;
        // A cash giver on the same spot does not kill the audience; only a car does.
        Game.Find<CashGiver>().transform.position = place;
        Game.Frames(2);
        Assert.True(GameObject.Find("Audience"));
        Assert.False(audience.GetComponent<AudioSource>().isPlaying);
        // With this seed the roll gives no meat, although the scream still plays.
        Random.InitState(0);
        Game.Cars()[0].transform.position = place;
        Game.Frames(1);
        Assert.True(audience.GetComponent<AudioSource>().isPlaying);
        Assert.Null(GameObject.Find("_MEAT_PIECES"));
    }

    [Fact]
    public void LightsBlinkTwiceASecondAndWaterSwitchesItsDisplacementKeywords()
    {
        Game.Start(5);
        Light light = GameObject.Find("BlinkingLight").GetComponent<Light>();
        Light inverse = GameObject.Find("BlinkingLightInverse").GetComponent<Light>();
        // The two lights swap every 15 frames, each the opposite of the other.
        Game.Frames(1);
        Assert.True(light.enabled && !inverse.enabled);
        Game.Frames(14);
        Assert.True(!light.enabled && inverse.enabled);
        Game.Frames(15);
        Assert.True(light.enabled && !inverse.enabled);
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON") && !Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
        // Disabling the component switches the keywords at once, with no frame needed.
        GameObject.Find("Water").GetComponent<GerstnerDisplace>().enabled = false;
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF") && !Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
    }
}
