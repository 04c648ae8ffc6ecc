/*
 * A source of floats that are read one at a time and that can skip ahead or start over.
 */
namespace StixGames.NatureCore.Utility
{
    public interface ISampler 
    {
        float NextFloat();

        void Skip(int amount = 1);

        void Reset();
    }
}
