/*
 * The game's typewriter for dialogue text: shows letters one after another, pausing longer
 * after punctuation, and does not wait for input between letters.
 */
using System.Collections;
using Febucci.UI;

public class NWTextAnimatorPlayer : TAnimPlayerBase
{
    public float waitForNormalChars = 0.03f;
    public float waitLong = 0.6f;
    public float waitMiddle = 0.2f;

    protected override float GetWaitAppearanceTimeOf(char character)
    {
        switch (character)
        {
            case '.':
            case '!':
            case '?':
                return waitLong;
            case ',':
            case ';':
            case ':':
                return waitMiddle;
            default:
                return waitForNormalChars;
        }
    }

    protected override IEnumerator WaitInput()
    {
        yield break;
    }
}
