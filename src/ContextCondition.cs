/*
 * A yes/no condition of the game (unlocked, owned) evaluated when asked, from the contexts it
 * was built over.
 */
using System;

public class ContextCondition
{
    private readonly Func<bool> _evaluate;

    public ContextCondition(Func<bool> evaluate)
    {
        _evaluate = evaluate;
    }

    public ContextValue<bool> EvaluateBool()
    {
        return new ContextValue<bool>(_evaluate());
    }
}
