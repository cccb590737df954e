/// <summary>
/// Hashes a string to 32 bits one UTF-16 char at a time; null gives 0.
/// </summary>
internal sealed class Fnv1aHasher
{
    internal static uint ComputeFnv1aHash(string value)
    {
        uint hash = 0;

        if (value != null)
        {
            hash = 2166136261u;

            for (int i = 0; i < value.Length; i++)
            {
                // The XOR comes before the multiply, so char order changes the result.
                hash = ((uint)value[i] ^ hash) * 16777619u;
            }
        }

        return hash;
    }
}
