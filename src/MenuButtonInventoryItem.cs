using Framework.Framework.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonInventoryItem : MenuButtonLockable
{
    public enum Mode
    {
        Normal,
        Selected,
        Equipped,
        Unavailable
    }

    public enum Type
    {
        Sidearm,
        Sidequest
    }

    public Type _buttonInventoryType;
    public RawImage _cardIcon;
    public TextMeshProUGUI _cardNameText;
    public PlayerCardData _cardData;
    public GameObject _cardPriceHolder;
    public TextMeshProUGUI _cardPriceText;
    public Image _sidequestPreviewImage;
    public TextMeshProUGUI _sidequestNameText;
    public LevelData _sidequestData;
    public GameObject _sidequestPriceHolder;
    public TextMeshProUGUI _sidequestPriceText;
    public Image _sidequestDifficultyCounter;

    public Color _storeUnavailableColor = Color.grey;
    public Color _equippedColor;
    public Color _selectedColor;
    public Color _startColor;

    public void SetCard(PlayerCardData cardData, MenuScreenInventory.Mode mode)
    {
        _cardData = cardData;
        _cardIcon.texture = _cardData._cardSprite.texture;
        _cardNameText.text = _cardData._cardName;

        switch (mode)
        {
            case MenuScreenInventory.Mode.Buying:
                SetMode(Mode.Unavailable);
                _cardPriceHolder.SetActive(true);
                _cardPriceText.text = _cardData._cost.ToString();
                break;
            case MenuScreenInventory.Mode.Selling:
                SetMode(Mode.Normal);
                _cardPriceHolder.SetActive(true);
                _cardPriceText.text = _cardData.GetReturnValue().ToString();
                break;
            case MenuScreenInventory.Mode.Equipping:
                _cardPriceHolder.SetActive(false);
                SetEquipped(false);
                break;
            default:
                SetMode(Mode.Normal);
                break;
        }
    }

    public void SetSidequest(LevelData sidequestData, MenuScreenInventory.Mode mode)
    {
        _sidequestData = sidequestData;
        if (_sidequestData._levelPreviewImage)
            _sidequestPreviewImage.sprite = _sidequestData._levelPreviewImage;
        _sidequestNameText.text = _sidequestData._levelName;
        _sidequestDifficultyCounter.sprite = FrameworkUtil.GetSidequestDifficultySprite(_sidequestData.GetDifficulty());

        AudioController.instance.PlaySFX(FrameworkUtil.GetSidequestDifficultyJingle(1));

        switch (mode)
        {
            case MenuScreenInventory.Mode.Buying:
                SetMode(Mode.Unavailable);
                _sidequestPriceHolder.SetActive(true);
                _sidequestPriceText.text = _sidequestData.GetPrice().ToString();
                break;
            case MenuScreenInventory.Mode.Selling:
                SetMode(Mode.Normal);
                _sidequestPriceHolder.SetActive(true);
                _sidequestPriceText.text = _sidequestData.GetPrice().ToString();
                break;
            case MenuScreenInventory.Mode.Equipping:
                _sidequestPriceHolder.SetActive(false);
                SetEquipped(false);
                break;
            default:
                SetMode(Mode.Normal);
                break;
        }
    }

    public void SetMode(Mode newMode)
    {
        // if locked, use the color for unavailable mode
        if (GetLocked())
        {
            newMode = Mode.Unavailable;
        }

        ColorBlock colorsBlock = new ColorBlock();
        colorsBlock = _button.colors;
        switch (newMode)
        {
            case Mode.Selected:
                colorsBlock.normalColor = _startColor;
                colorsBlock.highlightedColor = colorsBlock.normalColor;
                colorsBlock.selectedColor = _selectedColor;
                break;
            case Mode.Equipped:
                colorsBlock.normalColor = _startColor;
                colorsBlock.highlightedColor = colorsBlock.normalColor;
                colorsBlock.selectedColor = _equippedColor;
                break;
            case Mode.Unavailable:
                colorsBlock.normalColor = _storeUnavailableColor;
                colorsBlock.highlightedColor = colorsBlock.normalColor;
                colorsBlock.selectedColor = _storeUnavailableColor;
                break;
        }


        _button.colors = colorsBlock;
    }

    public void SetEquipped(bool equipped)
    {
        if (equipped)
        {
            SetMode(Mode.Equipped);
        }
        else
        {
            SetMode(Mode.Normal);
        }
    }

    public PlayerCardData GetCardData()
    {
        return _cardData;
    }

    public LevelData GetSidequestData()
    {
        return _sidequestData;
    }

    public void OnPressButton()
    {
        switch (_buttonInventoryType)
        {
            case Type.Sidearm:
                GameController.instance.MenuController().MenuInventoryPickCard(transform.parent.GetSiblingIndex());
                break;
            case Type.Sidequest:
                GameController.instance.MenuController().MenuInventoryPickSidequest(transform.parent.GetSiblingIndex());
                break;
        }
    }
}
