// Job "credits": from the title, MainMenu.GoToCredits shows the credits screen; its rows pop each role's names from
// the roll shipped in src/Resources/Credits (an entry of another platform left out) while the roll scrolls, faster while
// the button is held; the patrons light up on the final logo and the credits end on the offline popup.
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class CreditsTests : EngineTest
{
    readonly MainMenu menu;

    public CreditsTests()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
        menu = MainMenu.Instance();
    }

    static string[] Texts(Component root) =>
        root.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).Where(t => t != "").ToArray();

    [Fact]
    public void TheCreditsPopEachRoleThenThePatronsAndEndOnTheIncomingCall()
    {
        menu.GoToCredits();
        Assert.Equal(MainMenu.State.Credits, menu.GetCurrentState());
        MenuScreenCredits screen = menu._screenCredits;
        Assert.True(screen.gameObject.activeInHierarchy);
        EngineLoop.Frames(300);
        Assert.Equal(new[] { "Design", "Rei Tanaka", "Programming", "Ada Moreno", "Programming", "Sam Okafor", "Community", "Workshop Curators" },
            Texts(screen.creditsContent));

        // Steam runs (the start starts it), so the credits end on the incoming call, not the offline popup.
        MenuScreen popup = MenuScreenManager.Instance.screenDialogueIncomingVideoCall;
        Assert.True(EngineLoop.RunUntil(() => popup.GetIsVisible(), 2400));
        Assert.False(screen.creditsContent.gameObject.activeSelf);
        Assert.Equal(new[] { "Lin Park", "Jo Brandt" }, Texts(screen.finalLogo));
        Assert.True(GameControllerBase.Instance._buttonHolderInputModule.enabled);
    }

    // The roll rises by its speed each second, by the fast-forward speed while the button is held, and starts over at the end.
    [Fact]
    public void TheRollScrollsFasterWhileTheButtonIsHeldAndStartsOverAtTheEnd()
    {
        menu.GoToCredits();
        CreditsPlayer player = menu._screenCredits.creditsPlayer;
        EngineLoop.Frame();
        float y = player.creditsMover.localPosition.y;
        EngineLoop.Frames(60);
        Assert.Equal(y + player.scrollSpeed, player.creditsMover.localPosition.y, 1);
        InputDriver.Press("leftButton");
        EngineLoop.Frames(60);
        InputDriver.Release("leftButton");
        Assert.Equal(y + player.scrollSpeed + player.scrollSpeedFastForward, player.creditsMover.localPosition.y, 1);
        Assert.True(EngineLoop.RunUntil(() => player.creditsMover.localPosition.y == player.creditsStartYPosition, 3000));
    }
}
