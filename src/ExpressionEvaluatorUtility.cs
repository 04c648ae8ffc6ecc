/*
 * Evaluates a raw arithmetic expression (such as a price written as "250*2") to the whole number
 * shown to the player.
 */
using System;
using System.Data;
using System.Globalization;

public static class ExpressionEvaluatorUtility
{
    public static string EvaluateRawForLocUsage(object rawExpression)
    {
        object value = new DataTable().Compute(Convert.ToString(rawExpression, CultureInfo.InvariantCulture), null);
        return Convert.ToInt32(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
    }
}
