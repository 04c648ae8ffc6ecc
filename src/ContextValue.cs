/*
 * One value read from a context of the game (save file, preferences, progress), held as `value`.
 */
public class ContextValue<T>
{
    public T value;

    public ContextValue(T value)
    {
        this.value = value;
    }
}
