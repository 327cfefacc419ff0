/// <summary>
/// Hashes a string by XOR-ing each UTF-16 char into a running uint, then multiplying by a fixed
/// constant; null returns zero.
/// </summary>
internal sealed class HashUtils
{
    internal static uint ComputeStringHash(string s)
    {
        uint result;
        if (s != null)
        {
            result = 2166136261U;
            for (int i = 0; i < s.Length; i++)
            {
                result = ((uint)s[i] ^ result) * 16777619U;
            }
        }
        else
        {
            result = 0U;
        }
        return result;
    }
}
