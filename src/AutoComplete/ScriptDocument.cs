/*
 * Turns a script into a table of diagram rows, then draws that table onto a bitmap as a chart.
 * Parse normalizes the text, reads it line by line and classifies each line by its first
 * character. It records each row's kind, its scope inside branch blocks, its vertical extent and
 * its enclosing branch line, and it inserts filler rows so both arms of a branch are equally long.
 * It then calls the resize callback with the canvas size. Draw must run after Parse, because it
 * walks the same table in order with a grid cursor. HasChanged compares a text against the MD5
 * hash stored by the last Parse.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Data;

namespace AutoComplete {
    /// <summary>
    /// Holds the row table and the last hash that Parse builds and that Draw and HasChanged read.
    /// </summary>
    class ScriptDocument {
        /// <summary>
        /// The kind of a row, stored in column 1. Parse never adds Blank rows except its final
        /// terminator, and Draw skips Blank rows.
        /// </summary>
        public enum RowKind {
            Blank, Text, Open, Close, Sub, Mark, Tail, Link, Tag, Flush, Keyword
        }
        /// <summary>
        /// Nesting state of a row, stored in column 3. Root is outside any branch, Block is the
        /// first arm after a Sub header, and Span is the second arm after the switch header.
        /// </summary>
        public enum Scope {
            Root, Block, Span
        }
        /// <summary>
        /// MD5 of the UTF-8 bytes of the text given to the last Parse. It is null until Parse runs,
        /// which makes HasChanged report true.
        /// </summary>
        private byte[] lastHash;
        /// <summary>
        /// One row per drawn element, in drawing order. Parse also inserts filler rows into the
        /// middle of it.
        /// </summary>
        private System.Data.DataTable entries = new System.Data.DataTable();
        /// <summary>
        /// Columns by position: 0 is the source line number, 1 the RowKind, 2 the vertical row
        /// count, 3 the Scope, 4 the parent line number and 5 the display text. Columns 2 to 4 are
        /// read by index throughout, so the order must stay.
        /// </summary>
        public ScriptDocument() {
            entries.Columns.Add(TextDecoder.Decode("HŪɬͤ"), typeof(int));
            entries.Columns.Add(TextDecoder.Decode("Qūɨͧѯ"), typeof(RowKind));
            entries.Columns.Add(TextDecoder.Decode(""), typeof(int));
            entries.Columns.Add(TextDecoder.Decode(""), typeof(Scope));
            entries.Columns.Add(TextDecoder.Decode(""), typeof(int));
            entries.Columns.Add(TextDecoder.Decode("PŦɺ͵"), typeof(string));
            entries.TableName = TextDecoder.Decode("");
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of source and returns true at the first byte that differs from
        /// the stored hash.
        /// </summary>
        public bool HasChanged(string source) {
            if (lastHash == null) { return true; }
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(source);
            byte[] hash = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(inputBytes);
            for (int i = 0; i < hash.Length && i < lastHash.Length; i++) {
                if (hash[i] != lastHash[i]) { return true; }
            }
            return false;
        }
        /// <summary>
        /// Finds the row whose line-number column equals idx and returns its parent line number
        /// from column 4. It returns -1 when no row matches. Only the first match is used.
        /// </summary>
        public int FindEntryIndex(int idx) {
            DataRow[] rows = entries.Select("[" + TextDecoder.Decode("HŪɬͤ") + "] = " + idx.ToString());
            if (rows == null || rows.Length == 0) { return -1; }
            return (int)rows[0][4];
        }
        public void BumpEntryCount(int idx, Scope current_level) {
            while (idx > 0) {
                DataRow[] row = entries.Select("[" + TextDecoder.Decode("HŪɬͤ") + "] = " + idx.ToString());
                Scope parent_level = current_level;
                // The body runs only when parent_level is Scope.Block (value 1), and then just
                // once, because i moves to 2 while the cast value stays 1.
                for (int i = 1; (int)parent_level == i; i++) {
                    row[0].BeginEdit();
                    row[0][2] = (int)row[0][2] + 1;
                    row[0].EndEdit();
                }
                // Continues with the scope of the row just visited, which tells which arm of its
                // own parent that row sits in.
                current_level = (Scope)row[0][3];
                idx = FindEntryIndex(idx);
            }
        }
        /// <summary>
        /// Rebuilds the table from script. Lines become rows and branch arms are padded with filler
        /// rows. The resize callback then receives the canvas size in pixels. The shown code
        /// returns false.
        /// </summary>
        public bool Parse(string script, ResizeHandler resize, MessageHandler compileProgress) {
            entries.Clear();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(script);
            // The hash is stored before any parsing, so HasChanged compares against this text even
            // if a later step throws.
            lastHash = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(inputBytes);
            compileProgress(TextDecoder.Decode(""));
            compileProgress(TextDecoder.Decode(""));
            compileProgress(TextDecoder.Decode(""));
            compileProgress(TextDecoder.Decode(""));

            // The replacements run in sequence over the whole text, and each one sees the output
            // of the ones before it. Some later pairs use the same literals as earlier ones in
            // swapped roles, so reordering these lines changes the result.
            script = script.Replace(TextDecoder.Decode("-ī"), TextDecoder.Decode("z"));
            script = script.Replace(TextDecoder.Decode("(Į"), TextDecoder.Decode("|"));
            script = script.Replace(TextDecoder.Decode("<"), TextDecoder.Decode("＜"));
            script = script.Replace(TextDecoder.Decode(">ļ"), TextDecoder.Decode("≧"));
            script = script.Replace(TextDecoder.Decode("<ļ"), TextDecoder.Decode("≦"));
            script = script.Replace(TextDecoder.Decode("."), TextDecoder.Decode("ö"));
            script = script.Replace(TextDecoder.Decode("+"), TextDecoder.Decode("Ö"));
            script = script.Replace(TextDecoder.Decode("*"), TextDecoder.Decode("＊"));
            script = script.Replace(TextDecoder.Decode("?"), TextDecoder.Decode("？"));
            script = script.Replace(TextDecoder.Decode("="), TextDecoder.Decode("＝"));
            script = script.Replace(TextDecoder.Decode(","), TextDecoder.Decode("，"));
            script = script.Replace(TextDecoder.Decode("◎"), TextDecoder.Decode("ヺ"));
            script = script.Replace(TextDecoder.Decode("%ťɭͦС"), TextDecoder.Decode("'"));
            script = script.Replace(TextDecoder.Decode("$Ŭɰ̡"), TextDecoder.Decode("}"));
            script = script.Replace(TextDecoder.Decode("!"), TextDecoder.Decode(""));
            script = script.Replace(TextDecoder.Decode("、"), TextDecoder.Decode(""));
            script = script.Replace(TextDecoder.Decode("｝"), TextDecoder.Decode(""));
            script = script.Replace(TextDecoder.Decode(";"), TextDecoder.Decode("!"));
            script = script.Replace(TextDecoder.Decode("；"), TextDecoder.Decode("!"));
            script = script.Replace(TextDecoder.Decode("\b"), TextDecoder.Decode(""));
            script = script.Replace(TextDecoder.Decode("'"), TextDecoder.Decode("%ťɭͦС"));
            script = script.Replace(TextDecoder.Decode("}"), TextDecoder.Decode("$Ŭɰ̡"));
            script = script.Replace(TextDecoder.Decode(" "), TextDecoder.Decode(""));
            script = script.Replace(TextDecoder.Decode("_"), TextDecoder.Decode(""));

            DataRow row_temp;
            DataRow fill_row;
            System.IO.StringReader strbuf = new System.IO.StringReader(script);
            compileProgress(TextDecoder.Decode(""));

            string text;
            // cnt is the 1-based source line number and also counts skipped lines. parent is the
            // line number of the innermost open Sub, or 0 at Root.
            int cnt = 0;
            int parent = 0;
            Stack<Scope> level = new Stack<Scope>();
            // These four lists run in parallel, with one entry per open Sub, indexed by decision
            // (-1 when none is open). positions counts rows in the Block arm and numList counts
            // rows in the Span arm. procs and parents hold table indexes where filler rows for the
            // Block and Span arms are inserted.
            List<int> positions = new List<int>();
            List<int> numList = new List<int>();
            List<int> parents = new List<int>();
            List<int> procs = new List<int>();
            int decision = -1;

            // Declared outside the line loop, so it stays set across lines. If a start marker has
            // no end marker on its line, later lines are cut at startpos 0 and skipped until an
            // end marker appears.
            bool new_format = false;

            // The index of a line's first character in this array selects the switch case below. A
            // line that starts with none of them stays Blank and adds no row, but it is still
            // counted toward the current arm.
            string[] headers = {
                TextDecoder.Decode("ヺ"), TextDecoder.Decode("△"), TextDecoder.Decode("◆"), TextDecoder.Decode("▽"),
                TextDecoder.Decode("□"), TextDecoder.Decode("■"), TextDecoder.Decode("◊")
            };

            // Scope 0 is Root. It keeps Peek valid before any branch opens.
            level.Push(0);

            while (strbuf.Peek() > -1) {
                cnt++;
                text = strbuf.ReadLine();

                int pi = 0;
                int startpos = 0;

                bool comment = false;
                bool __nop = false;
                // Scans each character for markers. A start marker records startpos. An end marker
                // removes everything from startpos through itself and moves pi back. Example:
                // start at 2 and end at 5 in a 7-character line leave characters 0, 1 and 6; pi
                // becomes 5-(5+1-2)=1, then 2, the first character after the removed span.
                while (pi < text.Length) {
                    if (text == "") { pi++; continue; }

                    if (!comment && !__nop && text.Substring(pi, 1) == TextDecoder.Decode("z")) { startpos = pi; new_format = true; }
                    if (!comment && !__nop && text.Substring(pi, 1) == TextDecoder.Decode("|")) {
                        new_format = false;
                        text = text.Substring(0, startpos) + text.Substring(pi + 1);
                        pi = pi - (pi + 1 - startpos);
                        pi = pi >= 0 ? pi : 0;
                        if (text == "") { break; }
                    }

                    // These two toggles only stop the other markers from being recognized while
                    // they are set. They remove no text themselves.
                    if (!new_format && !__nop && text.Substring(pi, 1) == TextDecoder.Decode("#")) { comment = !comment; }
                    if (!new_format && !comment && text.Substring(pi, 1) == TextDecoder.Decode("&")) { __nop = !__nop; }

                    pi += 1;
                }

                // An unterminated start marker drops the rest of the line.
                if (new_format) {
                    text = text.Substring(0, startpos);
                }

                // Empty lines add no row and are not counted in any arm, but cnt has already
                // advanced.
                if (text == "") { continue; }

                // A line starting with this character is replaced by the same character as
                // headers[2], so it is handled as an arm switch.
                if (text.Substring(0, 1) == TextDecoder.Decode("＊")) {
                    text = TextDecoder.Decode("◆");
                }

                // Defaults: the current scope, a row count of 1, the current parent, empty text
                // and Blank. A case that leaves the row Blank keeps it out of the table.
                row_temp = entries.NewRow();
                row_temp[TextDecoder.Decode("HŪɬͤ")] = cnt;
                row_temp[3] = level.Peek();
                row_temp[2] = 1;
                row_temp[4] = parent;
                row_temp[TextDecoder.Decode("PŦɺ͵")] = "";
                row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Blank;

                switch (Array.IndexOf(headers, text.Substring(0, 1))) { //header
                    // Strips the header character. Prefixes of 3 or 5 characters then pick Keyword
                    // or Close. The length tests use >, so a text of exactly that length skips
                    // that group. Otherwise, a separator character makes the two parts swap places
                    // around a joining character and the row stays Open; without one, the row
                    // becomes Flush. Example: "AB", separator, "CD" becomes "CD", joiner, "AB".
                    case 0:
                        text = text.Substring(1);
                        row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Open;

                        if (text.Length > 3) {
                            if (text.Substring(0, 3) == TextDecoder.Decode("凹勡ȩ") | text.Substring(0, 3) == TextDecoder.Decode("凹勡ﴉ")) {
                                row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Keyword; row_temp[TextDecoder.Decode("PŦɺ͵")] = text; break;
                            }
                            if (text.Substring(0, 3) == TextDecoder.Decode("衫砸ȩ") | text.Substring(0, 3) == TextDecoder.Decode("衫砸ﴉ")) {
                                row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Close; row_temp[TextDecoder.Decode("PŦɺ͵")] = text; break;
                            }
                            if (text.Substring(0, 3) == TextDecoder.Decode("兦厙ȩ") | text.Substring(0, 3) == TextDecoder.Decode("兦厙ﴉ")) {
                                row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Close; row_temp[TextDecoder.Decode("PŦɺ͵")] = text; break;
                            }
                        }
                        if (text.Length > 5) {
                            if (text.Substring(0, 5) == TextDecoder.Decode("衭砾噾䷦Щ") | text.Substring(0, 5) == TextDecoder.Decode("鞄晤噾䷦Щ")) {
                                row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Close; row_temp[TextDecoder.Decode("PŦɺ͵")] = text; break;
                            }
                            if (text.Substring(0, 5) == TextDecoder.Decode("衭砾鞡晲Щ") | text.Substring(0, 5) == TextDecoder.Decode("鞄晤鞡晲Щ")) {
                                row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Close; row_temp[TextDecoder.Decode("PŦɺ͵")] = text; break;
                            }
                            if (text.Substring(0, 5) == TextDecoder.Decode("衭砾句眄Щ") | text.Substring(0, 5) == TextDecoder.Decode("鞄晤句眄Щ")) {
                                row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Close; row_temp[TextDecoder.Decode("PŦɺ͵")] = text; break;
                            }
                        }

                        if (text.IndexOf(TextDecoder.Decode("↑")) != -1) {
                            text = text.Substring(text.IndexOf(TextDecoder.Decode("↑")) + 1) + TextDecoder.Decode("↓") + text.Substring(0, text.IndexOf(TextDecoder.Decode("↑")));
                            row_temp[TextDecoder.Decode("PŦɺ͵")] = text; break;
                        }
                        else {
                            row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Flush; row_temp[TextDecoder.Decode("PŦɺ͵")] = text; break;
                        }
                    // Opens a branch with a row count of 2. Ancestors are bumped before Block is
                    // pushed, so the current scope decides whether the enclosing Sub grows. The
                    // new Sub becomes parent. positions starts at -1 because the step after the
                    // switch counts the Sub row itself into its own Block arm.
                    case 1:
                        text = text.Substring(1);
                        row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Sub;
                        if (text.IndexOf(TextDecoder.Decode("偼")) != -1) { row_temp[TextDecoder.Decode("PŦɺ͵")] = text.Substring(0, text.IndexOf(TextDecoder.Decode("偼"))) + TextDecoder.Decode(""); }
                        else { text = text.Replace(TextDecoder.Decode("眞"), TextDecoder.Decode("")); row_temp[TextDecoder.Decode("PŦɺ͵")] = text; }
                        row_temp[2] = 2;
                        BumpEntryCount(parent, level.Peek());
                        level.Push(Scope.Block);
                        parent = (int)row_temp[TextDecoder.Decode("HŪɬͤ")];

                        positions.Add(-1);
                        numList.Add(0);
                        procs.Add(0);
                        parents.Add(0);
                        decision++;
                        break;
                    // Switches the innermost branch to its Span arm. procs records the current end
                    // of the table as the insertion point for Block-arm fillers. The continue
                    // means no row is added and nothing is counted.
                    case 2:
                        level.Pop();
                        level.Push(Scope.Span);
                        numList[decision] = 0;
                        procs[decision] = entries.Rows.Count;
                        continue;
                    // Closes the innermost branch. parent moves to the grandparent line. Mark
                    // filler rows are then inserted into the shorter arm until both counts match.
                    // Example: 3 Block rows and 1 Span row give 2 Span fillers at the end of the
                    // table. With no prior arm switch, Block fillers go to the current end.
                    case 3:
                        level.Pop();
                        parent = FindEntryIndex(parent);
                        while (positions[decision] != numList[decision]) {
                            fill_row = entries.NewRow();
                            fill_row[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Mark;
                            fill_row[TextDecoder.Decode("PŦɺ͵")] = "";
                            fill_row[4] = 0;
                            fill_row[TextDecoder.Decode("HŪɬͤ")] = -1;
                            fill_row[2] = 1;
                            if (positions[decision] < numList[decision]) {
                                if (procs[decision] == 0) { procs[decision] = entries.Rows.Count; }
                                fill_row[3] = Scope.Block;
                                entries.Rows.InsertAt(fill_row, procs[decision]);
                                positions[decision]++;
                            }
                            if (positions[decision] > numList[decision]) {
                                if (parents[decision] == 0) { parents[decision] = entries.Rows.Count; }
                                fill_row[3] = Scope.Span;
                                entries.Rows.InsertAt(fill_row, parents[decision]);
                                numList[decision]++;
                            }
                        }
                        // The closing row takes the outer scope and parent, so Draw sees no arm
                        // switch on it.
                        row_temp[3] = level.Peek();
                        row_temp[2] = 1;
                        row_temp[4] = parent;
                        row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Tail;
                        decision--;
                        // Adds the closed branch's balanced length to the enclosing arm. The +1
                        // stands for the Sub row, and the Tail row is counted by the step after
                        // the switch.
                        if (decision >= 0) {
                            switch (level.Peek()) {
                                case Scope.Block: positions[decision] += positions[decision + 1] + 1; break;
                                case Scope.Span: numList[decision] += numList[decision + 1] + 1; break;
                            }
                        }
                        positions.RemoveAt(decision + 1);
                        numList.RemoveAt(decision + 1);
                        procs.RemoveAt(decision + 1);
                        parents.RemoveAt(decision + 1);
                        break;
                    // Link row. Which suffix or replacement the text gets depends on a contained
                    // character and on its first character. An empty text is kept as is.
                    case 4:
                        text = text.Substring(1);
                        row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Link;
                        if (text.Length > 0) {
                            if (text.IndexOf(TextDecoder.Decode("!")) == -1) { if (text.Substring(0, 1) == TextDecoder.Decode("▼")) { row_temp[TextDecoder.Decode("PŦɺ͵")] = text.Substring(1) + TextDecoder.Decode("&ㅮ㉮㎈㑼㕦"); } else { row_temp[TextDecoder.Decode("PŦɺ͵")] = text + TextDecoder.Decode("#ㅬ鞒"); } }
                            else { row_temp[TextDecoder.Decode("PŦɺ͵")] = text.Replace(TextDecoder.Decode("!"), TextDecoder.Decode("#ĸȡ")); break; }
                        }
                        else { row_temp[TextDecoder.Decode("PŦɺ͵")] = text; }
                        break;
                    // Tag row, built like Link. A leading marker selects the suffix.
                    case 5:
                        text = text.Substring(1);
                        row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Tag;
                        if (text.Length > 0) {
                            if (text.Substring(0, 1) == TextDecoder.Decode("▲")) { row_temp[TextDecoder.Decode("PŦɺ͵")] = text.Substring(1) + TextDecoder.Decode("&ㅮ㉮㎈㑼㕦"); } else { row_temp[TextDecoder.Decode("PŦɺ͵")] = text + TextDecoder.Decode("#ㅬ鞒"); }
                        }
                        else { row_temp[TextDecoder.Decode("PŦɺ͵")] = text; }
                        break;
                    // A series of prefix tests. Some turn the line into a Text row at Root and
                    // clear the scope stack; positions, numList, procs, parents and decision are
                    // not reset. One prefix drops the line with continue. In the remaining case, a
                    // line whose first character after a delimiter is not a digit becomes a Text
                    // row. An empty remainder makes Substring throw, and the catch-all treats that
                    // the same way. A line whose character is a digit is dropped.
                    case 6:
                        text = text.Substring(1);
                        bool write = true;
                        if (text.Length > 7) {
                            if (text.Substring(0, 7) == TextDecoder.Decode("")) { level.Clear(); level.Push(0); parent = 0; row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Text; row_temp[4] = parent; row_temp[3] = Scope.Root; row_temp[TextDecoder.Decode("PŦɺ͵")] = TextDecoder.Decode("IŢɫͯ"); write = false; }
                        }
                        if (text.Length > 4 && write) {
                            if (text.Substring(0, 4) == TextDecoder.Decode("扏粙嘏̡") | text.Substring(0, 4) == TextDecoder.Decode("閦摳嘏̡")) { level.Clear(); level.Push(0); parent = 0; row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Text; row_temp[4] = parent; row_temp[3] = Scope.Root; row_temp[TextDecoder.Decode("PŦɺ͵")] = text.Substring(4); write = false; }
                        }
                        if (text.Length > 3 && write) {
                            if (text.Substring(0, 3) == TextDecoder.Decode("扈粘ȡ") | text.Substring(0, 3) == TextDecoder.Decode("閡摲ȡ")) { continue; }
                        }
                        if (write & text.Length > 0) {
                            if (text.IndexOf(TextDecoder.Decode(")")) != -1 & text.Substring(0, 1) != TextDecoder.Decode("!")) {
                                string sno = text.Substring(text.IndexOf(TextDecoder.Decode(")")) + 1).Replace(TextDecoder.Decode("!"), TextDecoder.Decode("")).Replace(TextDecoder.Decode("\b"), TextDecoder.Decode(""));
                                try {
                                    int.Parse(sno.Substring(0, 1));
                                }
                                catch {
                                    level.Clear(); level.Push(0); parent = 0; row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Text; row_temp[4] = parent; row_temp[3] = Scope.Root; row_temp[TextDecoder.Decode("PŦɺ͵")] = text; write = false; break;
                                }
                                continue;
                            }
                        }
                        break;
                }

                // Counts the row into the current arm of the innermost branch. Root counts
                // nothing.
                switch (level.Peek()) {
                    case Scope.Block: positions[decision]++; break;
                    case Scope.Span: numList[decision]++; break;
                }

                if ((RowKind)row_temp[TextDecoder.Decode("Qūɨͧѯ")] != RowKind.Blank) { entries.Rows.Add(row_temp); }
            }
            // Terminating Blank row at Root with line -1. Draw skips it, but it adds to the Text
            // and Sub filter counts below.
            row_temp = entries.NewRow();
            row_temp[TextDecoder.Decode("Qūɨͧѯ")] = RowKind.Blank;
            row_temp[3] = Scope.Root;
            row_temp[TextDecoder.Decode("PŦɺ͵")] = TextDecoder.Decode("");
            row_temp[4] = 0;
            row_temp[TextDecoder.Decode("HŪɬͤ")] = -1;
            row_temp[2] = 1;
            entries.Rows.Add(row_temp);

            // Canvas width in cells is 2 plus the Flush and Sub rows. Height is 1 plus three
            // not-equal counts. Example: one Sub, one Open, one Tail and the Blank terminator give
            // xl=3 and yl=1+3+4+3=11.
            int xl = 2 + entries.Select("[" + TextDecoder.Decode("Qūɨͧѯ") + "] = " + (int)RowKind.Flush).Length + entries.Select("[" + TextDecoder.Decode("Qūɨͧѯ") + "] = " + (int)RowKind.Sub).Length;
            int yl = 1 + entries.Select("[" + TextDecoder.Decode("Qūɨͧѯ") + "] <> " + (int)RowKind.Blank).Length + entries.Select("[" + TextDecoder.Decode("Qūɨͧѯ") + "] <> " + (int)RowKind.Text).Length + entries.Select("[" + TextDecoder.Decode("Qūɨͧѯ") + "] <> " + (int)RowKind.Sub).Length;
            // Reports the size in pixels so the caller can prepare the bitmap before Draw.
            resize(xl * ShapeDrawer.ShapeWidth, yl * ShapeDrawer.CellHeight);
            compileProgress(TextDecoder.Decode("宏侄ȯ"));

            return false;
        }

        /// <summary>
        /// Draws each table row at a grid cursor that moves one column right per row. Sub rows push
        /// the start of their Span arm onto a stack. The first Span row swaps that entry for the
        /// end of the Block arm, and the Tail pops it to join the two arms. Link and Tag labels are
        /// numbered through a stack.
        /// </summary>
        public void Draw(Bitmap mapimg, MessageHandler compileProgress) {
            compileProgress(TextDecoder.Decode(""));
            compileProgress(TextDecoder.Decode(""));
            compileProgress(TextDecoder.Decode(""));
            compileProgress(TextDecoder.Decode(""));

            ShapeDrawer imaker = new ShapeDrawer(mapimg);
            compileProgress(TextDecoder.Decode(""));
            imaker.ClearCanvas();

            int i;
            bool firstMaking = false;
            bool firstAll = false;
            // depth adds up the extra rows below each Sub, so a new Text section starts beneath
            // them.
            int depth = 0;
            Scope beforeLevel = Scope.Root;
            Stack<Cursor> parents = new Stack<Cursor>();
            int loopNumber = 1;
            Stack<int> openLoops = new Stack<int>();
            parents.Push(new Cursor(0, 0));
            int crtRow = 0, crtCol = 0;
            for (i = 0; i < entries.Rows.Count; i++) {
                DataRow nowRow = entries.Rows[i];
                if (nowRow == null) { continue; }

                Scope nowLevel = (Scope)entries.Rows[i][3];
                // Entering a Span arm from a non-Root scope moves the cursor to the arm start
                // pushed by its Sub and saves the Block arm's end in its place for the Tail.
                if (beforeLevel != nowLevel && beforeLevel != Scope.Root) {
                    if (nowLevel == Scope.Span) {
                        int savedRow = crtRow;
                        int savedCol = crtCol;
                        parents.Pop().Fetch(ref crtRow, ref crtCol);
                        parents.Push(new Cursor(savedRow, savedCol));
                    }
                }
                switch ((RowKind)entries.Rows[i][TextDecoder.Decode("Qūɨͧѯ")]) {
                    case RowKind.Text:
                        // A Text row after earlier content closes the previous section, unless the
                        // last drawn row was a Keyword, and restarts at column 0 below the lowest
                        // branch. A Text row uses two cells: a label and a terminator.
                        if (firstMaking && (!firstAll)) {
                            imaker.DrawCapsule(TextDecoder.Decode("凸勢"), crtRow, crtCol);
                            crtRow = crtRow + 1 + depth;
                            crtCol = 0;
                            depth = 0;
                        }
                        imaker.DrawLabel((string)entries.Rows[i][TextDecoder.Decode("PŦɺ͵")], crtRow, crtCol);
                        crtCol++;
                        imaker.DrawTerminator(TextDecoder.Decode("內勢"), crtRow, crtCol);
                        firstMaking = true;
                        break;
                    case RowKind.Keyword:
                        imaker.DrawCapsule((string)entries.Rows[i][TextDecoder.Decode("PŦɺ͵")], crtRow, crtCol);
                        firstAll = true;
                        break;
                    case RowKind.Open:
                        imaker.DrawBox((string)entries.Rows[i][TextDecoder.Decode("PŦɺ͵")], crtRow, crtCol);
                        break;
                    case RowKind.Close:
                        imaker.DrawTrapezoid((string)entries.Rows[i][TextDecoder.Decode("PŦɺ͵")], crtRow, crtCol);
                        break;
                    // Draws the decision shape with bus lines down to its bottom cell and a
                    // connector there. Then it pushes that cell, one column right, as the start of
                    // the Span arm. Example: a count of 3 at (0,c) draws a bus at (1,c), a
                    // connector at (2,c), and pushes (2,c+1).
                    case RowKind.Sub:
                        int singleParentRow, singleParentCol;
                        singleParentRow = crtRow;
                        depth += -1 + (int)entries.Rows[i][2];
                        imaker.DrawDecision((string)entries.Rows[i][TextDecoder.Decode("PŦɺ͵")], crtRow, crtCol);
                        int singleRowCnt = (int)entries.Rows[i][2] - 2;
                        for (int j = singleRowCnt; j > 0; j--) {
                            crtRow++;
                            imaker.DrawBusLine(crtRow, crtCol);
                        }
                        crtRow++;
                        imaker.DrawConnector(crtRow, crtCol, false);
                        crtRow = singleParentRow;
                        parents.Push(new Cursor(crtRow + (int)entries.Rows[i][2] - 1, crtCol + 1));
                        break;
                    case RowKind.Mark:
                        imaker.DrawVerticalLine(crtRow, crtCol);
                        break;
                    // At the end of the Span arm, draws a tee and pops back to the Block arm's
                    // end. It then draws bus lines on the rows strictly between the two and a join
                    // at the Block end. Filler rows make both arms end in the same column.
                    case RowKind.Tail:
                        imaker.DrawTeeUp(crtRow, crtCol);
                        singleParentRow = crtRow;
                        parents.Pop().Fetch(ref crtRow, ref crtCol);
                        singleParentCol = singleParentRow - crtRow;
                        singleRowCnt = 1;
                        for (int j = singleRowCnt; j < singleParentCol; j++) {
                            imaker.DrawBusLine(j + crtRow, crtCol);
                        }
                        imaker.DrawHighlightedJoin(crtRow, crtCol);
                        break;
                    // Each Link takes the next number and stays open on the stack until a Tag pops
                    // it. A Tag with no open Link makes Stack.Pop throw.
                    case RowKind.Link:
                        openLoops.Push(loopNumber);
                        imaker.DrawHouse(TextDecoder.Decode("ヨㇾ㋖") + loopNumber + TextDecoder.Decode("\v") + (string)entries.Rows[i][TextDecoder.Decode("PŦɺ͵")], crtRow, crtCol);
                        loopNumber++;
                        break;
                    case RowKind.Tag:
                        imaker.DrawInvertedHouse(TextDecoder.Decode("ヨㇾ㋖") + openLoops.Pop() + TextDecoder.Decode("\v") + (string)entries.Rows[i][TextDecoder.Decode("PŦɺ͵")], crtRow, crtCol);
                        break;
                    case RowKind.Flush:
                        imaker.DrawStorage((string)entries.Rows[i][TextDecoder.Decode("PŦɺ͵")], crtRow, crtCol);
                        break;
                    // continue skips the bookkeeping below, so the trailing Blank row leaves
                    // firstAll and beforeLevel unchanged.
                    case RowKind.Blank:
                        continue;
                    default:
                        break;
                }
                firstAll = (RowKind)nowRow[TextDecoder.Decode("Qūɨͧѯ")] == RowKind.Keyword; // 終わりを描いたのが直前の行のときだけ残す
                crtCol++;
                beforeLevel = (Scope)entries.Rows[i][3];
            }
            // Closes the last section unless the last non-Blank row was a Keyword.
            if (firstAll == false) { imaker.DrawCapsule(TextDecoder.Decode("凸勢"), crtRow, crtCol); }
            compileProgress(TextDecoder.Decode("Lŉȯ"));
        }

        /// <summary>
        /// A saved grid position. Fetch copies it into the caller's cursor variables.
        /// </summary>
        private class Cursor {
            public int Row;
            public int Column;
            public Cursor(int row, int column) {
                Row = row;
                Column = column;
            }
            public void Fetch(ref int row, ref int column) {
                row = Row;
                column = Column;
            }
        }
    }
}
