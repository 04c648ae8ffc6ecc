// The credits screen as the menu scene holds it: the roll of CreditsItem texts (read from
// src/Resources/Credits/Credits.txt, one "Type Platform Text" line an item) under the CreditsPlayer's mover,
// the row template the screen pops each role's names into, the patron light and the final logo; and the
// popup they end on offline, the showcase card and the hub's confiner camera that entering the credits state switches off.
using System;
using System.Linq;
using UnityEngine;

public static partial class Boot
{
    static void BuildCredits(MainMenu menu)
    {
        new GameObject("ItemPrimaryCard").AddComponent<eToile.Cards.ItemPrimaryCard>();
        Child<Camera>(new GameObject("LevelModuleConfiner").AddComponent<LevelModuleConfiner>().transform, "ConfinerCamera");
        GameControllerBase controller = s_Singletons.OfType<GameControllerBase>().FirstOrDefault();
        if (controller != null && controller.GetComponent<FadeController>() == null)
            controller.gameObject.AddComponent<FadeController>().fadeGroup = Child<CanvasGroup>(controller.transform, "Fade");

        MenuScreenCredits screen = menu._screenCredits;
        screen.creditsContent = Child<CanvasGroup>(screen.transform, "Content");
        screen.finalLogo = Child<CanvasGroup>(screen.transform, "FinalLogo");
        Child<Animator>(screen.finalLogo.transform, "Logo");
        CreditsPlayer player = Child<CreditsPlayer>(screen.transform, "Roll");
        screen.creditsPlayer = player;
        player.creditsMover = Child<RectTransform>(player.transform, "Mover");
        player.scrollSpeed = 50f;
        player.scrollSpeedFastForward = 400f;
        player.creditsStartYPosition = -400f;
        TextAsset roll = Resources.Load<TextAsset>("Credits/Credits");
        float y = 0f;
        foreach (string line in roll.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            string[] parts = line.Split(' ', 3);
            CreditsItem item = Child<CreditsItem>(player.creditsMover, parts.Length > 2 ? parts[2] : parts[0]);
            item.itemType = Enum.Parse<CreditsItem.CreditsItemType>(parts[0]);
            item.itemPlatform = Enum.Parse<CreditsItem.CreditsItemPlatform>(parts[1]);
            item.tmp = item.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            item.tmp.text = parts.Length > 2 ? parts[2] : "";
            item.transform.localPosition = new Vector3(0f, y -= 40f, 0f);
        }
        player.creditsEndToken = Child<RectTransform>(player.creditsMover, "End");
        player.creditsEndToken.localPosition = new Vector3(0f, 400f - y, 0f);

        // The row template: a title and a name label, its holder and its pop-in animator.
        SingleCreditObject row = Child<SingleCreditObject>(screen.creditsContent.transform, "Row");
        row.holder = row.gameObject.AddComponent<RectTransform>();
        row.defaultHeight = 60f;
        row.title = CreditLabel(row.transform, "Title", "CREDITS_TITLE");
        row.name = CreditLabel(row.transform, "Name", "CREDITS_NAME");
        row.anim = row.gameObject.AddComponent<CreditAnimator>();
        row.anim.animator = row.gameObject.AddComponent<Animator>();
        row.gameObject.SetActive(false);
        player.creditPrefab = row;

        // The patron light template: a streak whose moving part carries the patron's name.
        PrismLight light = Child<PrismLight>(screen.transform, "PatronLight");
        light.gameObject.AddComponent<RectTransform>();
        light.movingObject = Child<TMPro.TextMeshProUGUI>(light.transform, "Name").transform;
        light.fallThrough = Child<RectTransform>(light.transform, "FallThrough");
        light.holder = Child<PrismLightHolder>(light.transform, "Holder");
        player.patronLight = light;
        // The popup the credits end on when the game plays offline: a screen of its own on the menu canvas.
        MenuScreenManager screens = s_Singletons.OfType<MenuScreenManager>().FirstOrDefault();
        if (screens != null)
        {
            // The manager's screens (the incoming call, the popups) sit on a canvas of their own.
            if (screens.GetComponent<Canvas>() == null) screens.gameObject.AddComponent<Canvas>();
            screens.screenDialogueOfflinePopup = Child<MenuScreen>(menu.transform, "OfflinePopup");
            screens.screenDialogueOfflinePopup.gameObject.SetActive(false);
        }

        // The scene keeps the credits off until the menu shows them.
        screen.gameObject.SetActive(false);
    }

    static AxKLocalizedText CreditLabel(Transform parent, string name, string key)
    {
        TMPro.TextMeshProUGUI text = Child<TMPro.TextMeshProUGUI>(parent, name);
        AxKLocalizedText label = text.gameObject.AddComponent<AxKLocalizedText>();
        label.textMeshProUGUI = text;
        label.localizationKey = key;
        return label;
    }
}
