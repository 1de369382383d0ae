/*
 * Tests LgManager's text lookups and number formatting. Each formatted id is filled with marker
 * arguments, and the test checks which markers show up. Plain ids must hold no brace. A person's
 * name is checked to survive a PeopleInfo save and reopen. Money strings are pinned to exact
 * outputs.
 */
using System;
using System.Linq;
using System.Xml;
using Xunit;

public class LgManagerTests
{
    // id:参数个数, as the call sites pass them (46 and 42 are stored in a local first, 46 takes 2, 42 takes 1)
    const string LgFormats = "7:4 37:2 42:1 43:3 44:5 46:2 47:1 52:3 56:3 57:4 58:2 65:2 66:1 70:3 71:1 75:1 76:1 77:2 102:1 109:1 110:1 114:1 125:1 134:1 135:2 142:1 144:1 152:4 155:2 161:1 165:2 171:1 174:1 175:1 178:2 179:2 180:2 181:2 182:2 188:1 189:1 191:2 193:2 196:2 203:2 208:1 209:2 210:1 211:4 213:2 216:2 219:2 220:1 221:1 222:1 223:5 227:1 228:1 232:1 236:1 238:2 239:2 240:2 241:1 255:2 256:2 257:1 259:3 262:1 263:1 264:1 269:1";
    const string EventFormats = "0:1 4:1 13:3 14:1 15:1 21:1 22:2 23:1 24:1 25:2 30:1 31:1 37:1 38:1 39:1 40:1 41:1 43:0 44:0 45:1 46:1 48:1 49:1 51:1 52:1 53:1 54:1 55:3 57:1 58:2 59:0 60:1 62:1 63:1 64:1";
    // ids shown as they are (titles, buttons, labels, stories)
    const string LgPlain = "0 1 2 3 4 5 6 19 20 21 28 29 32 33 34 35 36 38 39 40 41 45 49 50 51 59 60 61 62 64 67 68 69 72 73 74 78 79 80 81 82 83 84 85 86 87 88 89 90 91 92 93 94 95 96 97 98 99 100 102 103 104 105 106 107 112 113 115 116 117 121 122 124 130 131 132 133 136 137 138 139 140 141 143 145 147 148 149 150 151 153 154 156 157 158 159 160 162 164 166 167 168 169 170 172 173 186 187 190 192 194 195 197 198 199 200 201 202 204 205 206 207 210 212 217 218 224 225 226 229 230 231 237 242 243 245 246 247 248 249 250 251 252 253 254 258 261 265 268 270 271 272 273 274";
    const string EventPlain = "1 5 6 7 8 9 10 11 12 16 17 18 19 20 27 28 29 32 33 34 35 36 42 47 50 56 61 65 66";
    // arguments a text leaves out on purpose: 57's commission rate comes as a money string, 102 and 210 are list titles
    const string LgLeftOut = "57:3 102:0 210:0";

    [Fact]
    public void FormattedIdsTakeTheArgumentsTheirCallersGive()
    {
        // Every index of each LgFormats id is checked except the three pairs in LgLeftOut.
        CheckFormats(LgManager.GetLgById, LgFormats, LgLeftOut);
        // With an empty leftOut, Split gives one empty entry that matches no "id:index", so no
        // event index is skipped.
        CheckFormats(LgManager.GetEventDes, EventFormats, string.Empty);
        foreach (int id in Ids(LgPlain))
        {
            // These ids are shown as they are, so any "{" would reach the screen unformatted.
            Assert.False(LgManager.GetLgById(id).Contains("{"), "lg " + id);
        }
        foreach (int id in Ids(EventPlain))
        {
            Assert.False(LgManager.GetEventDes(id).Contains("{"), "event " + id);
        }
    }

    static void CheckFormats(Func<int, string> get, string table, string leftOut)
    {
        foreach (string entry in table.Split(' '))
        {
            int id = int.Parse(entry.Split(':')[0]);
            int count = int.Parse(entry.Split(':')[1]);
            string text = get(id);
            // For a count of 2 the arguments are "<0>" and "<1>". If a text uses a higher index
            // than its callers pass, string.Format throws a FormatException, so that fails too.
            object[] args = Enumerable.Range(0, count).Select(i => (object)("<" + i + ">")).ToArray();
            string shown = string.Format(text, args);
            for (int i = 0; i < count; i++)
            {
                if (!leftOut.Split(' ').Contains(id + ":" + i))
                {
                    // The tripled braces print a literal "{i}", giving a message such as "57
                    // leaves out {3}: …".
                    Assert.True(shown.Contains("<" + i + ">"), string.Format("{0} leaves out {{{1}}}: {2}", id, i, text));
                }
            }
        }
    }

    static int[] Ids(string list)
    {
        // The lists are split on single spaces, so a doubled space would make int.Parse throw.
        return list.Split(' ').Select(int.Parse).ToArray();
    }

    [Fact]
    public void PersonNameIsRebuiltFromItsSavedIds()
    {
        // A fixed seed makes RandomName draw the same ids on every run.
        UnityEngine.Random.InitState(5);
        foreach (bool sex in new bool[] { true, false })
        {
            int surnameId = 0, nameId = 0;
            // RandomName returns the drawn ids through the two ref arguments.
            LgManager.RandomName(sex, ref surnameId, ref nameId);
            string name = LgManager.GetPeoName(sex, surnameId, nameId);
            Assert.True(name.Length >= 2);

            PeopleInfo saved = new PeopleInfo();
            // Sex is written as 1 or 0. Opening from XML, saving and reopening checks that the ids
            // survive the save format, not only the first load.
            saved.Open(Element(string.Format("<people jobnumber=\"1\" surname=\"{0}\" name=\"{1}\" sex=\"{2}\" age=\"30\" birthday=\"1\" deptype=\"1\" xueli=\"0\" zhaopintype=\"0\" basewages=\"3000\" upgradewages=\"0\" jianlitime=\"0\" jianlitouttime=\"9\" entrytime=\"0\" ability=\"40\" loyal=\"99\" />", surnameId, nameId, sex ? 1 : 0)));
            PeopleInfo opened = new PeopleInfo();
            opened.Open(Element(saved.Save()));
            Assert.Equal(name, opened.GetName());
        }
        // the given name depends on the sex: the same ids give another name
        Assert.NotEqual(LgManager.GetPeoName(true, 0, 0), LgManager.GetPeoName(false, 0, 0));
    }

    static XmlElement Element(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc.DocumentElement;
    }

    [Fact]
    public void MoneyStringsForSmallAndLargeSumsAndWithAMultiplier()
    {
        // Digits are grouped by threes, and a long keeps sums above int's range.
        Assert.Equal("¥12,345,678,901", LgManager.GetMoneyStr(12345678901L));
        // The minus sign goes before the currency sign.
        Assert.Equal("-¥6,840", LgManager.GetMoneyStr(-6840));
        Assert.Equal("¥488,880", LgManager.GetMoneyStr(488880, 1));
        // 200000 × 2 = 400000 comes first, then the single amount and factor in full-width
        // brackets. With a factor of 1, as above, there is no bracket part.
        Assert.Equal("¥400,000（¥200,000×2）", LgManager.GetMoneyStr(200000L, 2));

        // 万/亿: empty under 10,000, so FuncUI leaves the brackets out
        Assert.Equal(string.Empty, LgManager.GetMoneyStr2(9999));
        // 12345678 / 10000 = 1234.5678, shown to two decimals as 1234.57.
        Assert.Equal("1234.57万", LgManager.GetMoneyStr2(12345678));
        // 250000000 / 100000000 = 2.5, shown without a trailing zero.
        Assert.Equal("2.5亿", LgManager.GetMoneyStr2(250000000));
    }
}
