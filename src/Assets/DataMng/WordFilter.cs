/*
 * Masks listed words in a string: each case-insensitive occurrence of any word in wordArr has
 * every one of its characters turned into '*'. The output keeps the input's length, and the bool
 * tells whether anything matched.
 */
using System;

/// <summary>
/// 敏感词过滤：敏感词的每个字替换成 '*'，其余不变
/// </summary>
public static class WordFilter
{
    private static string[] wordArr = new string[] { "赌博", "毒品", "色情", "嫖娼", "黑社会", "傻逼", "他妈的", "操你", "fuck", "shit" };

    /// <summary>
    /// 过滤 input，结果放在 output，有敏感词返回 true (mode 只有一种过滤方式)
    /// </summary>
    public static bool filter(string input, out string output, int mode)
    {
        char[] chars = input.ToCharArray();
        bool isFind = false;
        for (int i = 0; i < wordArr.Length; i++)
        {
            string word = wordArr[i];
            int index = input.IndexOf(word, StringComparison.OrdinalIgnoreCase);
            while (0 <= index)
            {
                for (int j = 0; j < word.Length; j++)
                {
                    chars[index + j] = '*';
                }
                isFind = true;
                // The search resumes after the match. For the word "aa", the input "aaa" becomes
                // "**a".
                index = input.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
            }
        }
        output = new string(chars);
        return isFind;
    }
}
