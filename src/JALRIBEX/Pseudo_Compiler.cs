/*
 * Turns a pseudo-language script into the C# source of a static class PseudoProgram, compiles it
 * in memory, and invokes its Main with console output routed to a log callback. CompileScript
 * drives the path. Translate strips the comments, walks the lines and hands each one to
 * Declaration, Statement or Expression, while a stack of Block objects pairs each opener with its
 * closer. Translation errors and compiler errors go into one list, each tagged with the script
 * line held in lineNo. The compiled program is stored for RunCompiledProgram only when that list
 * stays empty.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

using AutoComplete;

namespace JALRIBEX
{
    /// <summary>
    /// Analysis translates and compiles without running. Structured emits if, while and for blocks
    /// and runs. Exclude_If emits the same control flow as labels and goto, then runs.
    /// </summary>
    public enum CompileMode
    {
        Pseudo_Compile_Mode_Analysis,
        Pseudo_Compile_Mode_Structured,
        Pseudo_Compile_Mode_Exclude_If
    }

    /// <summary>
    /// 擬似言語を一行ずつ C# に翻訳し、CSharpCodeProvider でコンパイルして実行する
    /// </summary>
    public class Pseudo_Compiler
    {
        /// <summary>
        /// One open ▲ or ■ on the block stack. Line is the opener's line and is used both in goto
        /// labels and in the unclosed-block error. Else records that ＋ was seen, so a second ＋ is
        /// refused.
        /// </summary>
        private class Block
        {
            public char Mark;
            public int Line;
            public bool Else;
            /// <summary>
            /// In goto mode, a counting loop emits this increment just before its jump back; it
            /// stays empty for a plain conditional loop.
            /// </summary>
            public string Step = "";
        }

        /// <summary>
        /// Maps a declared type name to its C# type and to the initial value that every variable
        /// and array element gets, so string variables start as an empty string rather than null.
        /// </summary>
        private static readonly Dictionary<string, string[]> Types = new Dictionary<string, string[]>
        {
            { "整数型", new[] { "int", "0" } }, { "実数型", new[] { "double", "0.0" } }, { "文字型", new[] { "string", "\"\"" } }
        };

        private static readonly Dictionary<string, string> Operators = new Dictionary<string, string>
        {
            { "＋", "+" }, { "－", "-" }, { "×", "*" }, { "÷", "/" }, { "％", "%" },
            { "+", "+" }, { "-", "-" }, { "*", "*" }, { "/", "/" }, { "%", "%" },
            { "＝", "==" }, { "≠", "!=" }, { "＜", "<" }, { "≦", "<=" }, { "＞", ">" }, { "≧", ">=" },
            { "=", "==" }, { "!=", "!=" }, { "<", "<" }, { "<=", "<=" }, { ">", ">" }, { ">=", ">=" },
            { "(", "(" }, { ")", ")" }, { "[", "[(" }, { "]", ")-1]" }, { "，", "," }, { ",", "," }
        };

        private MethodInfo compiled;    // 最後にエラーなく解析したプログラム
        /// <summary>
        /// Reset by each CompileScript call; translation problems come first, then the compiler's
        /// errors.
        /// </summary>
        private List<string> errors;
        /// <summary>
        /// The script line being translated, read by Error to prefix each message; it is set back
        /// to an opener's line when reporting unclosed blocks.
        /// </summary>
        private int lineNo;

        /// <summary>
        /// Returns false and logs every collected error when translation or compilation fails; in
        /// that case compiled keeps the last program that succeeded.
        /// </summary>
        public bool CompileScript(string script, CompileMode mode, LogHandler log)
        {
            errors = new List<string>();
            // Only Exclude_If selects goto output; Analysis translates the same structured form as
            // Structured.
            string source = Translate(script, mode != CompileMode.Pseudo_Compile_Mode_Exclude_If);
            // The C# compiler is skipped after any translation error, so only the translator's
            // messages are reported.
            if (errors.Count == 0)
            {
                // System.Core supplies the Enumerable methods used for arrays, and
                // Microsoft.VisualBasic supplies the InputBox used by 入力.
                CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "Microsoft.VisualBasic.dll" });
                options.GenerateInMemory = true;
                CompilerResults results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, source);
                foreach (CompilerError error in results.Errors)
                {
                    // Warnings are ignored. Translate puts a #line directive before each script
                    // line, so error.Line is the script line and compiler errors read like
                    // translation errors.
                    if (!error.IsWarning) errors.Add(error.Line + "行目: " + error.ErrorText);
                }
                // Only a clean compile replaces compiled.
                if (errors.Count == 0) compiled = results.CompiledAssembly.GetType("PseudoProgram").GetMethod("Main");
            }
            foreach (string error in errors) log(error);
            if (errors.Count > 0) return false;
            if (mode == CompileMode.Pseudo_Compile_Mode_Analysis) log("解析が終了しました。");
            else RunCompiledProgram(log);
            return true;
        }

        /// <summary>
        /// Needs a successful CompileScript first; without one it logs a single message and
        /// returns.
        /// </summary>
        public void RunCompiledProgram(LogHandler log)
        {
            if (compiled == null)
            {
                log("解析済みのプログラムがありません。");
                return;
            }
            // Console.Out is swapped for a Pseudo_Debug writer given the log callback; the tests
            // expect each printed line to arrive as one log entry.
            Pseudo_Debug output = new Pseudo_Debug();
            output.SetOutputHandler(log);
            TextWriter console = Console.Out;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Console.SetOut(output);
            // With the invariant culture, reals print with a dot (3.5 rather than 3,5 under a
            // German culture), matching the culture that __Input parses with.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                compiled.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                // MethodInfo.Invoke wraps exceptions thrown inside Main, such as a bad array
                // index, so only the inner message is logged.
                log("実行時エラー: " + e.InnerException.Message);
            }
            finally
            {
                // Restored even after a failure, so the host's console and culture stay as they
                // were.
                Console.SetOut(console);
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Builds the C# text; structured chooses block syntax over labels. Each error goes through
        /// Error and adds nothing to the code, so one pass reports every error in the script.
        /// </summary>
        private string Translate(string script, bool structured)
        {
            StringBuilder code = new StringBuilder("public static class PseudoProgram {\n");
            // The helper is generic, so the InputBox text is converted to the type of the target
            // variable, inferred from the value passed in.
            code.Append("static T __Input<T>(T value, string name) { return (T)global::System.Convert.ChangeType(global::Microsoft.VisualBasic.Interaction.InputBox(name, \"入力\", \"\", -1, -1), typeof(T), global::System.Globalization.CultureInfo.InvariantCulture); }\n");
            code.Append("public static void Main() {\n");
            Stack<Block> blocks = new Stack<Block>();
            // Comments leave their newlines behind, so the line numbers still match the editor's.
            string[] lines = RemoveComments(script).Split('\n');
            for (lineNo = 1; lineNo <= lines.Length; lineNo++)
            {
                string line = lines[lineNo - 1].TrimEnd();
                int start = 0;
                while (start < line.Length && (char.IsWhiteSpace(line[start]) || line[start] == '｜' || line[start] == '|')) start++;
                // Lines holding only spaces and bars are skipped; the bars are indentation only.
                if (start == line.Length) continue;
                // The character at start is the mark; everything after it is the body.
                string body = line.Substring(start + 1).Trim();
                // The innermost open block, or null, which the closing marks check.
                Block block = blocks.Count > 0 ? blocks.Peek() : null;
                // Maps the compiler errors that follow to this script line.
                code.Append("#line " + lineNo + "\n");
                switch (line[start])
                {
                    case '○':
                        code.Append(Declaration(body));
                        break;
                    case '・':
                        code.Append(Statement(body));
                        break;
                    case '▲':
                        // The block is pushed before its condition is translated, so even with a
                        // bad condition the matching ▼ still finds it.
                        block = new Block { Mark = '▲', Line = lineNo };
                        blocks.Push(block);
                        // In goto form, a false condition jumps to F plus the opener's line, for
                        // example F3, which is placed at ＋ or ▼.
                        code.Append(structured ? "if (" + Expression(body) + ") {" : "if (!(" + Expression(body) + ")) goto F" + block.Line + ";");
                        break;
                    case '＋':
                        // The body may hold only full-width dashes, so ＋－－ is accepted as a plain
                        // else.
                        if (body.Trim('－') != "") Error("＋ の後ろに文字があります");
                        else if (block == null || block.Mark != '▲' || block.Else) Error("＋ に対応する ▲ がありません");
                        else
                        {
                            block.Else = true;
                            // In goto form, the true branch ends by jumping over the else part to
                            // E, and label F starts the else part.
                            code.Append(structured ? "} else {" : "goto E" + block.Line + "; F" + block.Line + ": ;");
                        }
                        break;
                    case '▼':
                        if (body != "") Error("▼ の後ろに文字があります");
                        else if (block == null || block.Mark != '▲') Error("▼ に対応する ▲ がありません");
                        else
                        {
                            blocks.Pop();
                            // In goto form, the end label is E when there was an else (matching
                            // the jump from ＋) and F otherwise (where a false condition lands).
                            code.Append(structured ? "}" : (block.Else ? "E" : "F") + block.Line + ": ;");
                        }
                        break;
                    case '■':
                        // A bare ■ closes a loop; a ■ with a body opens one.
                        if (body == "")
                        {
                            if (block == null || block.Mark != '■') Error("■ に対応する繰返しがありません");
                            else
                            {
                                blocks.Pop();
                                // In goto form, this runs the stored increment, jumps back to the
                                // test at L and places the exit label E.
                                code.Append(structured ? "}" : block.Step + "goto L" + block.Line + "; E" + block.Line + ": ;");
                            }
                            break;
                        }
                        block = new Block { Mark = '■', Line = lineNo };
                        blocks.Push(block);
                        // A colon outside strings marks a counting loop; without one the loop is a
                        // while loop.
                        int colon = IndexOutsideString(body, "：:");
                        if (colon < 0)
                        {
                            code.Append(structured ? "while (" + Expression(body) + ") {" : "L" + block.Line + ": if (!(" + Expression(body) + ")) goto E" + block.Line + ";");
                            break;
                        }
                        // Example: ■ i：1，i ≦ n，1 splits into 1, i ≦ n and 1.
                        List<string> parts = Split(body.Substring(colon + 1));
                        // The block stays pushed after this error, so its closing ■ still pairs
                        // with it.
                        if (parts.Count != 3)
                        {
                            Error("■ 変数：初期値，条件式，増分 の形ではありません");
                            break;
                        }
                        string variable = Expression(body.Substring(0, colon));
                        // Traced for the example: the initialiser is @i = 1, the condition @i <=
                        // @n and the step @i = @i + (1). The parentheses keep a negative step such
                        // as －4 intact.
                        string first = variable + " = " + Expression(parts[0]), condition = Expression(parts[1]), step = variable + " = " + variable + " + (" + Expression(parts[2]) + ")";
                        block.Step = step + "; ";
                        // In goto form, the initialiser runs once before label L, and the test
                        // jumps to E when it is false.
                        code.Append(structured ? "for (" + first + "; " + condition + "; " + step + ") {" : first + "; L" + block.Line + ": if (!(" + condition + ")) goto E" + block.Line + ";");
                        break;
                    default:
                        Error("行頭の記号 " + line[start] + " は使えません");
                        break;
                }
                code.Append("\n");
            }
            // Each block still open at the end is reported at its own opening line.
            foreach (Block block in blocks)
            {
                lineNo = block.Line;
                Error(block.Mark == '▲' ? "▲ に対応する ▼ がありません" : "■ に対応する ■ がありません");
            }
            // #line default returns the closing braces to the generated line numbering.
            return code.Append("#line default\n}\n}\n").ToString();
        }

        private string Declaration(string body)
        {
            // Expects a type name, a full-width or ASCII colon, and a comma list of names, each
            // optionally followed by [size].
            int colon = IndexOutsideString(body, "：:");
            string[] type;
            // A missing colon or an unknown type name rejects the whole line.
            if (colon < 0 || !Types.TryGetValue(body.Substring(0, colon).Trim(), out type)) return Error("型の宣言が正しくありません");
            StringBuilder code = new StringBuilder();
            foreach (string item in Split(body.Substring(colon + 1)))
            {
                string name = item.Trim();
                int bracket = name.IndexOf('[');
                // bracket > 0 requires a name before [. The text between the brackets is the size
                // expression, so ○整数型：A[5] gives an int array of five zeros built with
                // Enumerable.Repeat.
                string size = bracket > 0 && name.EndsWith("]") ? name.Substring(bracket + 1, name.Length - bracket - 2) : null;
                if (size != null) name = name.Substring(0, bracket).Trim();
                // The first invalid name returns an empty result, dropping the declarations
                // already built for this line.
                if (!IsName(name)) return Error("変数名 " + name + " が正しくありません");
                // The @ prefix matches Expression's, so a name that is a C# keyword still
                // compiles.
                if (size == null) code.Append(type[0] + " @" + name + " = " + type[1] + "; ");
                else code.Append(type[0] + "[] @" + name + " = global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Repeat<" + type[0] + ">(" + type[1] + ", " + Expression(size) + ")); ");
            }
            return code.ToString();
        }

        private string Statement(string body)
        {
            // An arrow outside strings makes an assignment. The left side also goes through
            // Expression, so A[i] ← x writes element i.
            int arrow = IndexOutsideString(body, "←");
            if (arrow >= 0) return Expression(body.Substring(0, arrow)) + " = " + Expression(body.Substring(arrow + 1)) + ";";
            // Otherwise the first two characters name the command, which must be 出力 or 入力 followed
            // by a parenthesised argument list.
            string name = body.Length >= 2 ? body.Substring(0, 2) : body;
            string arguments = body.Substring(name.Length).Trim();
            if ((name != "出力" && name != "入力") || !arguments.StartsWith("(") || !arguments.EndsWith(")")) return Error("文が正しくありません");
            arguments = arguments.Substring(1, arguments.Length - 2);
            // Each comma-separated argument becomes an element of an object array, and
            // string.Concat joins them with no separator, so 出力(i, "は偶数") with i = 2 prints 2は偶数.
            if (name == "出力") return "global::System.Console.WriteLine(string.Concat(new object[] { " + Expression(arguments) + " }));";
            string target = Expression(arguments);
            // The target's source text becomes the InputBox prompt, and the target's current value
            // fixes the type that __Input converts to.
            return target + " = __Input(" + target + ", " + Literal(arguments.Trim()) + ");";
        }

        /// <summary>
        /// Translates token by token; on the first bad character it logs the error and returns an
        /// empty string.
        /// </summary>
        private string Expression(string text)
        {
            StringBuilder code = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    // Each whitespace character becomes one space.
                    code.Append(' ');
                }
                else if (c == '"')
                {
                    // A string runs to the next quote; it has no escape syntax.
                    i = text.IndexOf('"', start + 1);
                    if (i < 0) return Error("文字列が \" で閉じていません");
                    // Literal re-quotes the text, so backslashes and quotes inside it come out
                    // literally in C#.
                    code.Append(Literal(text.Substring(start + 1, i - start - 1)));
                }
                else if (c >= '0' && c <= '9')
                {
                    while (i + 1 < text.Length && (text[i + 1] >= '0' && text[i + 1] <= '9' || text[i + 1] == '.')) i++;
                    // Digits and dots are copied as one number. A whole number stays an int
                    // literal, so 7 ÷ 2 is integer division giving 3.
                    code.Append(text, start, i - start + 1);
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i + 1 < text.Length && (char.IsLetterOrDigit(text[i + 1]) || text[i + 1] == '_')) i++;
                    // char.IsLetter accepts any Unicode letter, so names may be written in kana or
                    // kanji.
                    string name = text.Substring(start, i - start + 1);
                    // and, or and not become C# logical operators; every other name gets the @
                    // prefix.
                    code.Append(name == "and" ? " && " : name == "or" ? " || " : name == "not" ? " !" : "@" + name);
                }
                else if (i + 1 < text.Length && Operators.ContainsKey(text.Substring(i, 2)))
                {
                    // Two-character symbols are tried first, so <= is not read as < followed by =;
                    // i then skips the second character.
                    code.Append(" " + Operators[text.Substring(i++, 2)] + " ");
                }
                else if (Operators.ContainsKey(c.ToString()))
                {
                    code.Append(" " + Operators[c.ToString()] + " ");
                }
                else
                {
                    // Any other character, such as ＠, is an error.
                    return Error("式に使えない文字 " + c + " があります");
                }
            }
            return code.ToString();
        }

        private static string RemoveComments(string script)
        {
            StringBuilder text = new StringBuilder();
            bool inString = false, inComment = false;
            for (int i = 0; i < script.Length; i++)
            {
                char c = script[i];
                bool opens = i + 1 < script.Length && c == '/' && script[i + 1] == '*';
                bool closes = i + 1 < script.Length && c == '*' && script[i + 1] == '/';
                // A quote never carries over to the next line, so an unclosed string cannot hide
                // comment marks on later lines.
                if (c == '\n') inString = false;
                if (inComment && closes) inComment = false;
                else if (!inString && !inComment && opens) inComment = true;
                else
                {
                    if (c == '"' && !inComment) inString = !inString;
                    if (!inComment || c == '\n') text.Append(c);
                    continue;
                }
                i++;
            }
            return text.ToString();
        }

        // 文字列と括弧の外にある，(,) で区切る
        private static List<string> Split(string text)
        {
            // Always yields at least one part, an empty string for empty text, and the parts are
            // not trimmed. For example, a, f(b, c) gives a and f(b, c), because the inner comma
            // sits at depth 1.
            List<string> parts = new List<string>();
            int depth = 0, start = 0;
            bool inString = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '"') inString = !inString;
                if (inString) continue;
                if (c == '(' || c == '[') depth++;
                if (c == ')' || c == ']') depth--;
                if (depth == 0 && (c == '，' || c == ','))
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }

        private static int IndexOutsideString(string text, string mark)
        {
            // Returns the first index of any character of mark that lies outside double quotes, or
            // -1.
            bool inString = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '"') inString = !inString;
                if (!inString && mark.IndexOf(text[i]) >= 0) return i;
            }
            return -1;
        }

        private static bool IsName(string name)
        {
            // A name needs a letter or underscore first, then only letters, digits or underscores,
            // so 1a and the empty string fail.
            if (name == "" || !(char.IsLetter(name[0]) || name[0] == '_')) return false;
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_') return false;
            }
            return true;
        }

        private static string Literal(string text)
        {
            // Backslashes are escaped before quotes, so the backslashes added for quotes are not
            // doubled.
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private string Error(string message)
        {
            // Returns an empty string so callers can return it as their translated text while
            // translation carries on.
            errors.Add(lineNo + "行目: " + message);
            return "";
        }
    }
}
