/*
 * Fills an inventory slot with either a card or a sidequest and tints its Button per mode. SetCard
 * and SetSidequest map the screen's buying, selling or equipping mode onto a button Mode and price
 * display. SetMode writes the colours, and a locked button always gets the unavailable colours.
 * Pressing reports the slot's sibling index to the menu controller as the picked entry.
 */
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
    public string _title;
    public string _descrption;
    public bool isSidequest;

    public void SetIconImage(Sprite sprite)
    {
        // A null sprite clears the texture. The white tint undoes SetIconImageShadow.
        _cardIcon.texture = sprite != null ? sprite.texture : null;
        _cardIcon.color = Color.white;
    }

    // Shows the icon as a dark silhouette (not yet owned).
    public void SetIconImageShadow()
    {
        // Only the tint changes; the texture stays, so the shape shows as a black silhouette.
        _cardIcon.color = Color.black;
    }

    public void SetCard(PlayerCardData cardData, MenuScreenInventory.Mode mode)
    {
        _cardData = cardData;
        // Unlike SetIconImage, this needs cardSprite to be non-null.
        _cardIcon.texture = _cardData.cardSprite.texture;
        _cardNameText.text = _cardData.cardName;

        // Buying greys the slot and shows the store price. Selling shows the return value.
        // Equipping hides the price and starts unequipped. Any other mode just resets the colours.
        switch (mode)
        {
            case MenuScreenInventory.Mode.Buying:
                SetMode(Mode.Unavailable);
                _cardPriceHolder.SetActive(true);
                _cardPriceText.text = _cardData.storePrice.ToString();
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
        if (_sidequestData.previewImage)
            _sidequestPreviewImage.sprite = _sidequestData.previewImage;
        _sidequestNameText.text = _sidequestData.levelDisplayName;
        _sidequestDifficultyCounter.sprite = FrameworkUtil.GetSidequestDifficultySprite(_sidequestData.difficultyRating);

        // Plays once per call, so filling a list plays the jingle for every sidequest.
        AudioController.instance.PlaySFX(FrameworkUtil.GetSidequestDifficultyJingle(_sidequestData.difficultyRating));

        switch (mode)
        {
            case MenuScreenInventory.Mode.Buying:
                SetMode(Mode.Unavailable);
                _sidequestPriceHolder.SetActive(true);
                _sidequestPriceText.text = _sidequestData.storePrice.ToString();
                break;
            case MenuScreenInventory.Mode.Selling:
                SetMode(Mode.Normal);
                _sidequestPriceHolder.SetActive(true);
                // Selling a sidequest shows its store price, not a return value.
                _sidequestPriceText.text = _sidequestData.storePrice.ToString();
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
        // ColorBlock is a struct, so this copies the button's current colours. Fields not set
        // below, such as pressed and disabled, keep their values, and the new ColorBlock above is
        // discarded.
        colorsBlock = _button.colors;
        switch (newMode)
        {
            case Mode.Normal:
                colorsBlock.normalColor = _startColor;
                // In every mode the highlighted colour equals the normal colour, and only the
                // selected colour tells Normal, Selected and Equipped apart.
                colorsBlock.highlightedColor = colorsBlock.normalColor;
                colorsBlock.selectedColor = _startColor;
                break;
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


        // The edited copy must be written back for the Button to change.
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
        // The sibling index is used as the list position, so the slots must stay in the same order
        // as the menu controller's list.
        switch (_buttonInventoryType)
        {
            case Type.Sidearm:
                GameController.Instance.MenuController().MenuInventoryPickCard(transform.GetSiblingIndex());
                break;
            case Type.Sidequest:
                GameController.Instance.MenuController().MenuInventoryPickSidequest(transform.GetSiblingIndex());
                break;
        }
    }
}
