/*
 * One line of the credits screen: a title and a name (localized with variables), an optional
 * character picture, the row holder whose height is reset to defaultHeight, and the animator
 * that pops the row in.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleCreditObject : MonoBehaviour
{
    public Image characterImage;
    public Sprite characterSheet;
    public RectTransform holder;
    public float defaultHeight;
    public AxKLocalizedText title;
    public new AxKLocalizedText name;
    public CreditAnimator anim;
}
