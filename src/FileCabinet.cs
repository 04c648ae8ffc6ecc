/*
 * A file cabinet that beams damage rather than destroy.
 */
public class FileCabinet : BaseDamageable
{
}
