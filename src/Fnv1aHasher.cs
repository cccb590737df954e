internal sealed class Fnv1aHasher
{
    internal static uint ComputeFnv1aHash(string value)
    {
        // Null hashes to 0; otherwise each UTF-16 char is xored in, then multiplied.
        uint num = 0;

        if (value != null)
        {
            num = 2166136261u;

            for (int i = 0; i < value.Length; i++)
            {
                num = ((uint)value[i] ^ num) * 16777619u;
            }
        }

        return num;
    }
}
