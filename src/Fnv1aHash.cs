/// <summary>
/// Hashes a string with 32-bit FNV-1a constants, one UTF-16 char per step; null gives 0.
/// </summary>
internal sealed class Fnv1aHash
{
	internal static uint ComputeHash(string value)
	{
		uint hash = default(uint);
		if (value != null)
		{
			hash = 0x811C9DC5;
			for (int i = 0; i < value.Length; i++)
			{
				hash = (value[i] ^ hash) * 16777619u;
			}
		}
		return hash;
	}
}
