/*
 * Shared seeded randomness for procedural looks: RandomChances[seed] is a fixed value in [0, 1)
 * for any seed, the same on every run.
 */
public static class TextureGenerator
{
    public const int TABLE_SIZE = 1024;

    public class ChanceTable
    {
        public readonly float[] _values;

        public ChanceTable(int seed)
        {
            var random = new System.Random(seed);
            _values = new float[TABLE_SIZE];
            for (int i = 0; i < TABLE_SIZE; i++)
            {
                _values[i] = (float)random.NextDouble();
            }
        }

        public float this[int seed]
        {
            get { return _values[((seed % TABLE_SIZE) + TABLE_SIZE) % TABLE_SIZE]; }
        }
    }

    public static readonly ChanceTable RandomChances = new ChanceTable(12345);
}
