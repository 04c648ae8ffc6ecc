// Switching the language in the options: every label registered with TorvaBexLocalizedTextLord
// shows its key's text from src/Resources/Localization in that language, with its replacement
// pairs and the language's font.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

public class LanguageTests : EngineTest
{
    /// <summary>
    /// A fresh lord for each test, so no label registered by an earlier test stays in its list; the
    /// count of 4 asserted at the end of the label test depends on this.
    /// </summary>
    public LanguageTests() { TorvaBexLocalizedTextLord.i = new TorvaBexLocalizedTextLord(); }

    /// <summary>
    /// Writes a named instance field by reflection, public or not. It only searches the runtime
    /// type's own and public inherited fields, so an unknown name makes GetField return null and
    /// SetValue then throw.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Builds a label on a new GameObject and gives it a TextMeshProUGUI on the same object to
    /// write into. Tests call it inside EngineLoop.Build and run a frame before switching the
    /// language.
    /// </summary>
    static T Label<T>(string key) where T : TorvaBexLocalizedText
    {
        var go = new GameObject(key);
        T label = go.AddComponent<T>();
        label.textMeshProUGUI = go.AddComponent<TextMeshProUGUI>();
        label.localizationKey = key;
        return label;
    }

    // Through the start: the options panel's selector picks Portuguese, every shown label follows (the
    // slider keeps its value), apply keeps the language in prefs.dat and the next start comes up in it.
    [Fact]
    public void ChoosingALanguageInTheOptionsRelabelsTheScreenAndTheNextStartKeepsIt()
    {
        MenuScreenOptionsPanel panel = OpenLanguagePanel();
        // If the title's child is renamed from "Heading", Find returns null and GetComponent
        // throws.
        TextMeshProUGUI heading = MainMenu.Instance()._screenTitle.transform.Find("Heading").GetComponent<TextMeshProUGUI>();
        // Selecting index 1 changes the language at once, without apply; the next line confirms
        // index 1 is Portuguese.
        panel._languageSelector.SetSelectionIndex(1);
        Assert.Equal(TorvaBexLocalizedTextLord.PORTUGUESE, TorvaBexLocalizedTextLord.i.currentLanguage);
        Assert.Equal("MENU PRINCIPAL", heading.text);
        Assert.Equal("Português", panel._languageSelector.transform.Find("Selection").GetComponent<TextMeshProUGUI>().text);
        // The slider's value "1" stays after the translated words.
        Assert.Equal("Volume da Música 1", panel._musicVolumeSlider.GetComponentInChildren<TextMeshProUGUI>().text);
        // The change is still pending here: only OnApplyChanges writes it to prefs.dat.
        Assert.True(panel.IsDirty);
        MainMenu.Instance()._screenOptions.OnApplyChanges();

        // Simulates a restart: the engine loop, the game statics and the lord are all rebuilt, so
        // only prefs.dat can carry Portuguese over.
        EngineLoop.Reset();
        ResetGameStatics();
        TorvaBexLocalizedTextLord.i = new TorvaBexLocalizedTextLord();
        panel = OpenLanguagePanel();
        Assert.Equal("MENU PRINCIPAL", MainMenu.Instance()._screenTitle.transform.Find("Heading").GetComponent<TextMeshProUGUI>().text);
        // The selector's index is restored from the saved prefs, not only the labels.
        Assert.Equal(1, panel._languageSelector.GetCurrentSelectionIndex());
        panel._languageSelector.SetSelectionIndex(0);
        Assert.Equal("Music Volume 1", panel._musicVolumeSlider.GetComponentInChildren<TextMeshProUGUI>().text);
    }

    // Revert before anything was saved (no prefs.dat) puts the default language back on every label.
    [Fact]
    public void RevertWithNoSavedPrefsSwitchesTheLanguageBack()
    {
        MenuScreenOptionsPanel panel = OpenLanguagePanel();
        panel._languageSelector.SetSelectionIndex(1);
        panel.RevertChanges();
        Assert.Equal(TorvaBexLocalizedTextLord.ENGLISH, TorvaBexLocalizedTextLord.i.currentLanguage);
        Assert.Equal("MAIN MENU", MainMenu.Instance()._screenTitle.transform.Find("Heading").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(0, panel._languageSelector.GetCurrentSelectionIndex());
    }

    static MenuScreenOptionsPanel OpenLanguagePanel()
    {
        // Boots the game, waits up to 300 frames for Initialized and lets 120 more frames run
        // before opening the options. After the "e" tap, two frames run before the panel is looked
        // up under "Panel".
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(120);
        MainMenu.Instance().OnPressButtonOptions();
        EngineLoop.Frames(30);
        UnityEngine.InputSystem.InputDriver.Tap("e");
        EngineLoop.Frames(2);
        return MainMenu.Instance()._screenOptions.transform.Find("Panel").GetComponent<MenuScreenOptionsPanel>();
    }

    [Fact]
    public void EveryKindOfRegisteredLabelFollowsTheLanguageUntilDestroyed()
    {
        // These start as null because they are assigned inside the Build callback.
        TorvaBexLocalizedText paired = null, gone = null, missing = null;
        AxKLocalizedText variable = null;
        LocalizedTextMeshProUI plain = null;
        EngineLoop.Build(() =>
        {
            paired = Label<TorvaBexLocalizedText>("MENU_OPTIONS");
            paired.m_replacementPairs = new List<TorvaBexReplacementPair> { new TorvaBexReplacementPair { textToBeReplaced = "ções", text = "tions" } };
            variable = Label<AxKLocalizedText>("MENU_QUIT");
            variable.variables.rawVariables["x"] = 1;
            gone = Label<TorvaBexLocalizedText>("MENU_NEW_GAME");
            missing = Label<TorvaBexLocalizedText>("NO_SUCH_KEY");
            var go = new GameObject("Plain");
            plain = go.AddComponent<LocalizedTextMeshProUI>();
            plain.text = go.AddComponent<TextMeshProUGUI>();
            plain.labelLocalizationKey = "Option_Language";
        });
        // One frame after Build creates the labels. The "before" text and a further frame after
        // Destroy let the assert at the end check that the destroyed label is no longer written
        // to.
        EngineLoop.Frame();
        gone.textMeshProUGUI.text = "before";
        Object.Destroy(gone.gameObject);
        EngineLoop.Frame();

        // Setting currentLanguage alone relabels nothing; OnLanguageSet pushes the language to the
        // registered labels.
        TorvaBexLocalizedTextLord.i.currentLanguage = TorvaBexLocalizedTextLord.PORTUGUESE;
        TorvaBexLocalizedTextLord.i.OnLanguageSet();

        Assert.Equal("Options", paired.textMeshProUGUI.text); // "Opções" with the pair applied
        Assert.Equal("Sair", variable.textMeshProUGUI.text);
        Assert.Equal("Idioma", plain.text.text);
        // A key with no entry shows the key itself.
        Assert.Equal("NO_SUCH_KEY", missing.textMeshProUGUI.text);
        Assert.Equal("before", gone.textMeshProUGUI.text);
        // Four labels remain: paired, variable, missing and plain, with gone dropped after its
        // destruction.
        Assert.Equal(4, TorvaBexLocalizedTextLord.i.m_localizedTexts.Count);
    }

    [Fact]
    public void ALanguageWithAnOverrideFontSwapsItInAndBackOut()
    {
        TorvaBexLocalizedText label = null;
        // There are two distinct assets so that Assert.Same can tell the label's own font from the
        // override.
        TMP_FontAsset own = new TMP_FontAsset(), portuguese = new TMP_FontAsset();
        EngineLoop.Build(() =>
        {
            label = Label<TorvaBexLocalizedText>("MENU_MAIN");
            label.textMeshProUGUI.font = own;
            label.fontBehavior = TorvaBexLocalizedText.FontBehavior.OverrideFontForSpecificLanguage;
        });
        EngineLoop.Frame();
        // The library is given one font and one language, and is set after the first frame.
        TorvaBexLocalizedText_FontLib lib = ScriptableObject.CreateInstance<TorvaBexLocalizedText_FontLib>();
        lib.fontAssets = new[] { portuguese };
        lib.overrideLanguages = new[] { TorvaBexLocalizedTextLord.PORTUGUESE };
        TorvaBexLocalizedTextLord.i.fontLib = lib;

        TorvaBexLocalizedTextLord.i.currentLanguage = TorvaBexLocalizedTextLord.PORTUGUESE;
        TorvaBexLocalizedTextLord.i.OnLanguageSet();
        Assert.Same(portuguese, label.textMeshProUGUI.font);

        // Going back to English restores the label's own font rather than keeping the Portuguese
        // one.
        TorvaBexLocalizedTextLord.i.currentLanguage = TorvaBexLocalizedTextLord.ENGLISH;
        TorvaBexLocalizedTextLord.i.OnLanguageSet();
        Assert.Same(own, label.textMeshProUGUI.font);
    }
}
