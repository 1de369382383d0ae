/// <summary>
/// 敏感词过滤 (骨架)
/// </summary>
public static class WordFilter
{
    public static bool filter(string input, out string output, int mode) { output = input; return false; }
}
