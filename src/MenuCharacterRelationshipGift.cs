/*
 * Holds the sprite, animator, particle and insight ball references for the relationship gift
 * display, plus a static GIFT_ANIMATION_DURATION of one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCharacterRelationshipGift : MonoBehaviour
{
	public UnityEngine.UI.Image giftSprite;

	public Animator giftAnimator;

	public ParticleSystem giftParticles;

	public Sprite sidequestGiftSprite;

	public InsightBallFXUI uiInsightBall;

	public static float GIFT_ANIMATION_DURATION = 1f;
}
