/*
 * One step of a playlist: a dialogue push or a plain action, run in order.
 */
public interface IPlaylistAction
{
    void Run();
}
