/*
 * xUnit tests that drive Pseudo_Compiler through CompileScript and RunCompiledProgram and compare
 * the log callback's entries with the expected output or error lines. A shared example exercises
 * declarations, an array, a counting loop with a nested selection and multi-argument output in
 * every mode. Other cases cover error line numbers, nested selections, loops, number formatting
 * under another culture, and comment handling.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using JALRIBEX;
using Xunit;

public class CompilerTests
{
    /// <summary>
    /// The sum of 1 to 5 is 15 and A[5] holds 25; odd and even lines alternate because the loop
    /// starts at 1.
    /// </summary>
    const string Example = "/* 1 から n までの和と偶数 */\n○整数型：i, n, s\n○整数型：A[5]\n・n ← 5\n・s ← 0\n■ i：1，i ≦ n，1\n" +
        "｜・A[i] ← i × i\n｜・s ← s ＋ i\n｜▲ i ％ 2 ＝ 0\n｜｜・出力(i, \"は偶数\")\n｜＋\n｜｜・出力(i, \"は奇数\")\n｜▼\n■\n・出力(\"合計 \", s, \" 最後の平方 \", A[n])\n";
    static readonly string[] ExampleOutput = { "1は奇数", "2は偶数", "3は奇数", "4は偶数", "5は奇数", "合計 15 最後の平方 25" };

    /// <summary>
    /// Compiles in the given mode and returns every logged line, errors included.
    /// </summary>
    static List<string> Run(string script, CompileMode mode)
    {
        List<string> log = new List<string>();
        new Pseudo_Compiler().CompileScript(script, mode, log.Add);
        return log;
    }

    [Fact]
    public void AnalysisLogsOneLineAndKeepsTheProgramToRun()
    {
        Pseudo_Compiler compiler = new Pseudo_Compiler();
        List<string> log = new List<string>();
        Assert.True(compiler.CompileScript(Example, CompileMode.Pseudo_Compile_Mode_Analysis, log.Add));
        // Analysis logs only its finishing message and runs nothing until RunCompiledProgram is
        // called.
        Assert.Single(log);
        log.Clear();
        compiler.RunCompiledProgram(log.Add);
        Assert.Equal(ExampleOutput, log);
    }

    [Fact]
    public void RunCompiledRunsTheLastProgramCompiledWithoutError()
    {
        Pseudo_Compiler compiler = new Pseudo_Compiler();
        List<string> log = new List<string>();
        compiler.RunCompiledProgram(log.Add);
        // With nothing compiled yet, exactly one message is logged.
        Assert.Single(log);
        Assert.True(compiler.CompileScript("・出力(1)", CompileMode.Pseudo_Compile_Mode_Analysis, log.Add));
        // x is undeclared, so the C# compiler fails and the earlier program must survive.
        Assert.False(compiler.CompileScript("・出力(x)", CompileMode.Pseudo_Compile_Mode_Analysis, log.Add));
        log.Clear();
        compiler.RunCompiledProgram(log.Add);
        Assert.Equal(new[] { "1" }, log);
    }

    [Theory]
    [InlineData(CompileMode.Pseudo_Compile_Mode_Structured)]
    [InlineData(CompileMode.Pseudo_Compile_Mode_Exclude_If)]
    public void StructuredAndGotoModesRunAtOnce(CompileMode mode)
    {
        Assert.Equal(ExampleOutput, Run(Example, mode));
    }

    /// <summary>
    /// The cases cover an undeclared name, an unclosed ▲, a bad character, a C# syntax error, a
    /// stray ＋, ▼ or ■, a ▼ inside a loop, an unknown type, a bad name, output without parentheses,
    /// an unknown mark, and an unclosed string after a two-line comment.
    /// </summary>
    [Theory]
    [InlineData("○整数型：a\n・b ← 1", 3)]
    [InlineData("○整数型：a\n▲ a ＝ 0\n・a ← 1", 3)]
    [InlineData("○整数型：a\n・a ← 1 ＠ 2", 3)]
    [InlineData("○整数型：a\n・a ← (1 ＋", 3)]
    [InlineData("○整数型：a\n＋", 3)]
    [InlineData("○整数型：a\n▼", 3)]
    [InlineData("○整数型：a\n■", 3)]
    [InlineData("○整数型：a\n■ a ＜ 1\n▼\n■", 4)]
    [InlineData("○論理型：a", 2)]
    [InlineData("○整数型：1a", 2)]
    [InlineData("○整数型：a\n・出力 a", 3)]
    [InlineData("◎a ← 1", 2)]
    [InlineData("/* 注釈\n*/\n・出力(\"a)", 4)]
    public void MistakesAreLoggedWithTheirLineAndNothingRuns(string script, int line)
    {
        Pseudo_Compiler compiler = new Pseudo_Compiler();
        List<string> log = new List<string>();
        // The prepended output line shifts each case down by one, which the expected numbers
        // include. It never runs, so the one entry logged later is the nothing-compiled message.
        Assert.False(compiler.CompileScript("・出力(\"ran\")\n" + script, CompileMode.Pseudo_Compile_Mode_Structured, log.Add));
        Assert.NotEmpty(log);
        Assert.All(log, entry => Assert.StartsWith(line + "行目: ", entry));
        log.Clear();
        compiler.RunCompiledProgram(log.Add);
        Assert.Single(log);
        Assert.NotEqual("ran", log[0]);
    }

    [Theory]
    [InlineData(CompileMode.Pseudo_Compile_Mode_Structured)]
    [InlineData(CompileMode.Pseudo_Compile_Mode_Exclude_If)]
    public void NestedSelectionsWithAndWithoutElse(CompileMode mode)
    {
        // i ＝ 1 takes B, 3 takes C and 4 takes A, while 2 prints nothing because its inner ▲ has
        // no else.
        string script = "○整数型：i\n■ i：1，i ≦ 4，1\n｜▲ i ％ 2 ＝ 0\n｜｜▲ i ＝ 4\n｜｜｜・出力(i, \"A\")\n｜｜▼\n｜＋－－\n" +
            "｜｜▲ i ＝ 1 or i ＞ 4\n｜｜｜・出力(i, \"B\")\n｜｜＋\n｜｜｜・出力(i, \"C\")\n｜｜▼\n｜▼\n■";
        Assert.Equal(new[] { "1B", "3C", "4A" }, Run(script, mode));
    }

    [Theory]
    [InlineData(CompileMode.Pseudo_Compile_Mode_Structured)]
    [InlineData(CompileMode.Pseudo_Compile_Mode_Exclude_If)]
    public void WhileAndCountingLoops(CompileMode mode)
    {
        // n triples from 1 up to 243, and the second loop never runs. k prints 10, then stops at 6
        // because not (k ＝ 6) fails, so it ends as 6.
        string script = "○整数型：n, k\n・n ← 1\n■ n ＜ 100\n・n ← n × 3\n■\n■ n ＜ 0\n・出力(\"never\")\n■\n" +
            "■ k：10，k ＞ 0 and not (k ＝ 6)，－4\n・出力(k)\n■\n・出力(n, \" \", k)";
        Assert.Equal(new[] { "10", "243 6" }, Run(script, mode));
    }

    [Fact]
    public void ArraysIntegerDivisionRealsAndJoiningWhateverTheCulture()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // A comma-decimal culture checks that output still uses invariant formatting.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // 7 ÷ 2 gives 3, －7 ％ 3 gives -1 as in C#, and 7 ÷ 2.0 gives 3.5. s joins a, 3, 3.5
            // and the empty S[2]. A[0] maps to index -1, and the runtime error it raises stops
            // output before after.
            string script = "○整数型：A[3]\n○実数型：x\n○文字型：s, S[2]\n・A[1] ← 7 ÷ 2\n・A[3] ← －7 ％ 3\n・x ← 7 ÷ 2.0\n" +
                "・s ← \"a\" ＋ A[1] ＋ x ＋ S[2]\n・出力(A[1], \",\", A[3], \",\", x, \",\", s, \",\", 1 ＋ 2 × 3)\n・出力(A[0])\n・出力(\"after\")";
            List<string> log = Run(script, CompileMode.Pseudo_Compile_Mode_Structured);
            Assert.Equal(2, log.Count);
            Assert.Equal("3,-1,3.5,a33.5,7", log[0]);
            Assert.StartsWith("実行時エラー", log[1]);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void CommentsBarsAndLineEndsAreSkipped()
    {
        // Mixes a full-width space and bars before marks, CRLF, vertical tabs, and a comment after
        // a statement.
        string script = "/* 注釈\n 続き */\n　｜ ・出力(\"/*\", 1)\r\n\v\n|・出力(2) /* 後 */\v";
        Assert.Equal(new[] { "/*1", "2" }, Run(script, CompileMode.Pseudo_Compile_Mode_Exclude_If));
    }
}
