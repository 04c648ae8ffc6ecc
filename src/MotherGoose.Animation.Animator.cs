/*
 * Names of the card animators' parameters, states and timeline material property.
 */
namespace MotherGoose.Animation
{
    public static class Animator
    {
        public const string PARAM_IS_HOLSTERED = "IsHolstered";
        public const string STATE_CARD_USE = "Card_Use";
        public const string STATE_CARD_COLLECTED = "Card_Collected";
        public const string STATE_CARD_DISCARD_ABILITY = "Card_DiscardAbility";
        public const string STATE_CARD_BOOK_OF_LIFE_END = "BookOfLife_End";
        public const string TIMELINE = "_Timeline";
    }
}
