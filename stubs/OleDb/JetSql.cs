// Stand-in for System.Data.OleDb over SQLite (Mono has no OleDb and there is no Jet engine).
// JetSql rewrites the Jet (Access) SQL the site writes into SQLite SQL. Only what the code uses:
//   SELECT TOP n ...           → ... LIMIT n   (per sub-select, nested sub-selects included)
//   a & b, CSTR(x)+b           → a || b, CAST(x AS TEXT) || b   ("+" joins text where CSTR sits)
//   RND(...)                   → random()
//   True / False               → 1 / 0
//   "text"                     → 'text'
//   @name / ?                  → @p0, @p1 ... bound by position; a repeated @name is one parameter, as in Jet
//   ALTER TABLE t ALTER COLUMN [k] COUNTER (1,1)  → DELETE FROM sqlite_sequence WHERE name='t'
//   UPDATE t1 AS a, t2 AS b SET a.c=b.x WHERE w   → UPDATE t1 AS a SET c=(SELECT b.x FROM t2 AS b WHERE w LIMIT 1)
//                                                   WHERE EXISTS (SELECT 1 FROM t2 AS b WHERE w)
// [brackets], instr(), COUNT/Sum, LEFT JOIN with nested parentheses and LIKE '%x%' are the same in SQLite.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    /// <summary>
    /// Jet SQL → SQLite SQL
    /// </summary>
    internal static class JetSql
    {
        private enum Kind { Space, Word, Number, Text, Bracket, Param, Punct }

        private sealed class Token
        {
            public Kind Kind;
            public string Text;
            public Token(Kind kind, string text) { Kind = kind; Text = text; }
        }

        /// <summary>
        /// 转换SQL; count 为需要按位置绑定的参数个数(@p0..@p{count-1})
        /// </summary>
        public static string ToSqlite(string sql, out int count)
        {
            List<Token> tokens = Tokenize(sql);
            count = Parameters(tokens);
            Concatenation(tokens);
            Functions(tokens);
            Top(tokens);
            StringBuilder sb = new StringBuilder();
            foreach (Token t in tokens) sb.Append(t.Text);
            string text = sb.ToString();
            text = AlterCounter(text);
            text = UpdateJoin(text);
            return text;
        }

        #region 词法
        private static List<Token> Tokenize(string sql)
        {
            List<Token> list = new List<Token>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(sql[i])) i++;
                    list.Add(new Token(Kind.Space, sql.Substring(start, i - start)));
                }
                else if (c == '\'' || c == '"')
                {
                    StringBuilder value = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == c)
                        {
                            if (i + 1 < n && sql[i + 1] == c) { value.Append(c); i += 2; continue; }
                            i++;
                            break;
                        }
                        value.Append(sql[i]);
                        i++;
                    }
                    list.Add(new Token(Kind.Text, "'" + value.ToString().Replace("'", "''") + "'"));
                }
                else if (c == '[')
                {
                    while (i < n && sql[i] != ']') i++;
                    i = Math.Min(i + 1, n);
                    list.Add(new Token(Kind.Bracket, sql.Substring(start, i - start)));
                }
                else if (c == '@' || c == '?')
                {
                    i++;
                    if (c == '@')
                    {
                        if (i < n && sql[i] == '@') i++;
                        while (i < n && IsWordChar(sql[i])) i++;
                    }
                    list.Add(new Token(Kind.Param, sql.Substring(start, i - start)));
                }
                else if (char.IsDigit(c))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    list.Add(new Token(Kind.Number, sql.Substring(start, i - start)));
                }
                else if (IsWordChar(c))
                {
                    while (i < n && IsWordChar(sql[i])) i++;
                    list.Add(new Token(Kind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : string.Empty;
                    if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||") i += 2;
                    else i++;
                    list.Add(new Token(Kind.Punct, sql.Substring(start, i - start)));
                }
            }
            return list;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$';
        }

        private static bool IsWord(Token t, string word)
        {
            return t.Kind == Kind.Word && string.Equals(t.Text, word, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsPunct(Token t, string punct)
        {
            return t.Kind == Kind.Punct && t.Text == punct;
        }

        /// <summary>
        /// 下一个非空白记号的位置, 没有时为 -1
        /// </summary>
        private static int Next(List<Token> tokens, int index)
        {
            for (int i = index + 1; i < tokens.Count; i++)
                if (tokens[i].Kind != Kind.Space) return i;
            return -1;
        }

        /// <summary>
        /// 与 index 处 "(" 配对的 ")" 位置
        /// </summary>
        private static int Closing(List<Token> tokens, int index)
        {
            int depth = 0;
            for (int i = index; i < tokens.Count; i++)
            {
                if (IsPunct(tokens[i], "(")) depth++;
                else if (IsPunct(tokens[i], ")") && --depth == 0) return i;
            }
            return tokens.Count - 1;
        }
        #endregion

        #region 参数
        /// <summary>
        /// @name / ? → @pN; 同名参数共用一个位置
        /// </summary>
        private static int Parameters(List<Token> tokens)
        {
            Dictionary<string, int> named = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            int count = 0;
            foreach (Token t in tokens)
            {
                if (t.Kind != Kind.Param) continue;
                int index;
                if (t.Text == "?" || t.Text == "@")
                    index = count++;
                else if (!named.TryGetValue(t.Text, out index))
                {
                    index = count++;
                    named.Add(t.Text, index);
                }
                t.Text = "@p" + index;
            }
            return count;
        }
        #endregion

        #region 字符串连接
        /// <summary>
        /// &amp; → ||; 含 CSTR() 的括号层内 + → ||(Jet 用 + 连接文本)
        /// </summary>
        private static void Concatenation(List<Token> tokens)
        {
            // 每个记号所在的括号层(以左括号位置标识, -1 为最外层)
            int[] group = new int[tokens.Count];
            Stack<int> open = new Stack<int>();
            HashSet<int> textGroups = new HashSet<int>();
            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                if (IsPunct(t, ")") && open.Count > 0) open.Pop();
                group[i] = open.Count > 0 ? open.Peek() : -1;
                if (IsPunct(t, "(")) open.Push(i);
                if (IsWord(t, "CSTR")) textGroups.Add(group[i]);
            }
            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                // Jet's & treats Null as an empty string, so "a" & Null gives "a"; SQLite's ||
                // gives NULL when either side is NULL, so the whole expression becomes NULL here.
                if (IsPunct(t, "&") || (IsPunct(t, "+") && textGroups.Contains(group[i]))) t.Text = "||";
            }
        }
        #endregion

        #region 函数与常量
        /// <summary>
        /// CSTR(x) → CAST(x AS TEXT); RND(...) → random(); True/False → 1/0
        /// </summary>
        private static void Functions(List<Token> tokens)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                if (t.Kind != Kind.Word) continue;
                bool qualified = i > 0 && IsPunct(tokens[i - 1], ".");
                if (!qualified && (IsWord(t, "True") || IsWord(t, "False")))
                {
                    // Jet evaluates True as -1, but here it becomes 1; a flag written and tested
                    // through this same mapping stays consistent, while a comparison with -1 or a
                    // sum of flags sees a different value.
                    t.Text = IsWord(t, "True") ? "1" : "0";
                    t.Kind = Kind.Number;
                    continue;
                }
                int paren = Next(tokens, i);
                if (qualified || paren < 0 || !IsPunct(tokens[paren], "(")) continue;
                if (IsWord(t, "CSTR"))
                {
                    t.Text = "CAST";
                    tokens.Insert(Closing(tokens, paren), new Token(Kind.Word, " AS TEXT"));
                }
                else if (IsWord(t, "RND"))
                {
                    int close = Closing(tokens, paren);
                    tokens.RemoveRange(i + 1, close - i);
                    // SQLite's random() returns a signed 64-bit integer, not Jet's fraction from 0
                    // up to 1, so it works for ORDER BY RND(...) as a shuffle but not for
                    // arithmetic on the value; any argument is dropped.
                    t.Text = "random()";
                }
            }
        }
        #endregion

        #region TOP → LIMIT
        /// <summary>
        /// 每个 SELECT TOP n 的 n 移到该 SELECT 所在括号层的末尾(LIMIT n)
        /// </summary>
        private static void Top(List<Token> tokens)
        {
            Dictionary<int, string> limits = new Dictionary<int, string>();
            int depth = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                if (IsPunct(t, "("))
                {
                    depth++;
                }
                else if (IsPunct(t, ")"))
                {
                    string limit;
                    if (limits.TryGetValue(depth, out limit))
                    {
                        tokens.Insert(i, new Token(Kind.Word, " LIMIT " + limit));
                        limits.Remove(depth);
                        i++;
                    }
                    depth--;
                }
                else if (IsWord(t, "SELECT"))
                {
                    int top = Next(tokens, i);
                    if (top < 0 || !IsWord(tokens[top], "TOP")) continue;
                    int number = Next(tokens, top);
                    if (number < 0 || tokens[number].Kind != Kind.Number) continue;
                    // Jet's TOP n keeps every row that ties with the n-th under ORDER BY and can
                    // return more than n rows, while the LIMIT this becomes returns exactly n.
                    limits[depth] = tokens[number].Text;
                    tokens.RemoveRange(i + 1, number - i);
                }
            }
            string last;
            if (limits.TryGetValue(0, out last))
            {
                int end = tokens.Count;
                while (end > 0 && (tokens[end - 1].Kind == Kind.Space || IsPunct(tokens[end - 1], ";"))) end--;
                tokens.Insert(end, new Token(Kind.Word, " LIMIT " + last));
            }
        }
        #endregion

        #region 语句
        private static readonly Regex _alterCounter = new Regex(@"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+ALTER\s+COLUMN\s+\S+\s+COUNTER\b.*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// 重置自动编号: 清除该表的 sqlite_sequence 记录
        /// </summary>
        private static string AlterCounter(string sql)
        {
            Match m = _alterCounter.Match(sql);
            return m.Success ? "DELETE FROM sqlite_sequence WHERE name='" + m.Groups[1].Value + "'" : sql;
        }

        private static readonly Regex _updateJoin = new Regex(@"^\s*UPDATE\s+(\w+)\s+AS\s+(\w+)\s*,\s*(\w+)\s+AS\s+(\w+)\s+SET\s+(.+?)\s+WHERE\s+(.+?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// 多表 UPDATE → 相关子查询
        /// </summary>
        private static string UpdateJoin(string sql)
        {
            Match m = _updateJoin.Match(sql);
            if (!m.Success) return sql;
            string alias = m.Groups[2].Value;
            string from = m.Groups[3].Value + " AS " + m.Groups[4].Value;
            string where = m.Groups[6].Value;
            List<string> sets = new List<string>();
            foreach (string assign in m.Groups[5].Value.Split(','))
            {
                int eq = assign.IndexOf('=');
                string column = assign.Substring(0, eq).Trim();
                if (column.StartsWith(alias + ".", StringComparison.OrdinalIgnoreCase)) column = column.Substring(alias.Length + 1);
                sets.Add(string.Format("{0}=(SELECT {1} FROM {2} WHERE {3} LIMIT 1)", column, assign.Substring(eq + 1).Trim(), from, where));
            }
            return string.Format("UPDATE {0} AS {1} SET {2} WHERE EXISTS (SELECT 1 FROM {3} WHERE {4})", m.Groups[1].Value, alias, string.Join(",", sets.ToArray()), from, where);
        }
        #endregion
    }
}
