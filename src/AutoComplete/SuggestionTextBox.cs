/*
 * A RichTextBox that shows a floating ListBox of fixed suggestions at the caret and writes the
 * chosen entry into the text. Text changes and key events call keypress_check, which reads the
 * current line up to the caret and picks one of five lists; create_list then fills, places and
 * shows the list box. While the list is visible, OnKeyDown uses Up, Down and Space to move the
 * selection and sends most other keys to KeyFinalize, which inserts the item and hides the list.
 * Shift, Control and Alt state is kept in fields so that OnKeyPress and keypress_check skip work
 * while those keys are held.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace AutoComplete {
	class SuggestionTextBox : RichTextBox {
		/// <summary>
		/// The suggestion list is a hidden child of this box; its double-click commits through
		/// KeyFinalize, and its own KeyDown commits on Enter or closes it on any other key.
		/// </summary>
		ListBox lista;
		/// <summary>
		/// Set when Shift commits the visible list's item, so that releasing Shift in OnKeyUp runs
		/// keypress_check again.
		/// </summary>
		bool pickedWithShift;
		/// <summary>
		/// Copies Shift from the last KeyDown; while it is true, keypress_check and OnKeyPress
		/// return at once.
		/// </summary>
		bool shiftDown;
		/// <summary>
		/// Set by Alt, or by Control other than Ctrl+Space, and also on their KeyUp; it is cleared
		/// only by the next OnKeyDown, and OnKeyPress ignores characters while it is set.
		/// </summary>
		bool controlOrAltDown;

		public SuggestionTextBox(){
			lista = new ListBox();
			lista.Parent = this;
			lista.Visible = false;
			lista.MouseDoubleClick += new MouseEventHandler(KeyFinalize);
			lista.KeyDown += new KeyEventHandler(this.ListBoxKeyDown);
			// Only the 200×90 size is fixed here; create_list moves the list to the caret each
			// time it opens.
			lista.SetBounds(0, 0, 200, 90, BoundsSpecified.Size);
			LanguageOption = RichTextBoxLanguageOptions.UIFonts;
			WordWrap = false; // GetLineFromCharIndex の行番号で Lines を引くため、表示行と行を揃える
		}

		/// <summary>
		/// n chooses the item set; any other n leaves the list empty, but it is still placed and
		/// may still be shown.
		/// </summary>
		void create_list(int n) {
			lista.Items.Clear();

			switch (n) {
				case 0:
					lista.Items.Add("◊ｋ（ｙｏｋｏｋｕ）");
					lista.Items.Add("◊第１項（ｋｏｕｍｏｋｕ）");
					lista.Items.Add("◊第２項（ｋｏｕｍｏｋｕ）");
					lista.Items.Add("◊引用本文１字下げ２行");
					lista.Items.Add("▹ㄊﴁ儎増哠爃廏㡽㦈\uF508");
					lista.Items.Add("◊．本文細い８（ｈｏｓｏｉ８）");
					lista.Items.Add("▷ㄊﴁ儎増哠爃穆㢌㦈\uF508");
					lista.Items.Add("◊Ｉ引用８（ｉｎｙｏｕ８）");
					lista.Items.Add("◊");
					break;
				case 1:
					lista.Items.Add("◊");
					lista.Items.Add("扏粙嘏ﰛ");
					lista.Items.Add("閦摳嘏ﰛ");
					lista.Items.Add("扈粘ﴛ");
					lista.Items.Add("閡摲ﴛ");
					lista.Items.Add("数摳喉ﰛ");
					lista.Items.Add("宛摳喉ﰛ");
					lista.Items.Add("斃婔喉ﰛ");
					lista.Items.Add("");
					break;
				case 2:
					lista.Items.Add("#ₒȡ");
					lista.Items.Add("#\uFE09ȡ");
					lista.Items.Add("#\uFE0Fȡ");
					lista.Items.Add("#Ǖȡ");
					lista.Items.Add("#ǵȡ");
					break;
				case 3:
					lista.Items.Add("◊");
					lista.Items.Add("◊");
					lista.Items.Add("◊");
					lista.Items.Add("◊");
					lista.Items.Add("◊");
					lista.Items.Add("◊");
					lista.Items.Add("#\uFE09ȡ");
					lista.Items.Add("#\uFE0Fȡ");
					lista.Items.Add("#Ǖȡ");
					lista.Items.Add("#ǵȡ");
					lista.Items.Add("%ťɭͦС");
					lista.Items.Add("$Ŭɰ̡");
					lista.Items.Add("◊");
					lista.Items.Add("◊");
					break;
				case 4:
					lista.Items.Add("数摳喉ﰛ");
					lista.Items.Add("宛摳喉ﰛ");
					lista.Items.Add("斃婔喉ﰛ");
					break;
			}
			// The list goes below the caret's line, or above the caret if it would pass the bottom
			// edge: caret Y 100, list height 90 and box height 150 give 190 > 150, so Y becomes
			// 10.
			Point p = GetPositionFromCharIndex(SelectionStart);
			int b1 = p.Y + lista.Size.Height;
			int b2 = this.Size.Height;
			if (b1 > b2) {
				p.Y = p.Y - lista.Size.Height;
			} else {
				p.Y = p.Y + Font.Height;
			}
			lista.SetBounds(p.X, p.Y, 0, 0, BoundsSpecified.Location);

			// For lists 2 and 3, the list stays hidden when the text after the caret, with "!" and
			// "、" removed, begins with a character that appears in an item of the form "!c!".
			bool find = true;
			string sp = Text.Substring(SelectionStart).Replace("!", "").Replace("、", "");
			if ((n == 2 | n == 3) & sp != "") {
				int index = lista.Items.IndexOf("!" + sp.Substring(0, 1) + "!");
				if (index != -1) find = false;
			}

			if (find) lista.Show();
		}

		public void HandleTextChanged(object o, EventArgs e) {
			keypress_check(false);
		}

		/// <summary>
		/// e is true after Enter or a typed key; it skips the mode-list section, so only list 0
		/// (empty prefix) and list 4 can open then.
		/// </summary>
		void keypress_check(bool e) {
			if(shiftDown) {
				return;
			}

			string str_line = "";
			string insbuf = ""; // 探す文字列
			if(this.TextLength > 0) {
				insbuf = this.Lines[this.GetLineFromCharIndex(this.SelectionStart)].Substring(0, (this.SelectionStart - this.GetFirstCharIndexOfCurrentLine()));
			}

			// Counts the "#" characters before the caret on this line; an odd count means the
			// caret sits inside a #…# pair, and no list is offered. For "a#b" with the caret at
			// the end, the one "#" sets f, so the method returns.
			while(insbuf.IndexOf("#")!=-1) {
			 int i = this.SelectionStart-this.GetFirstCharIndexFromLine(this.GetLineFromCharIndex(this.SelectionStart));
			 bool f = false;
			 for (int cnt = 0; cnt < i; cnt++) {
				if (insbuf.Substring(cnt,1)=="#") {
					f = !f;
				}
			 }
			 if(f) {
				 return;
			 }
			 break;
			}

			// If the marker string occurs at or before the caret and a "z" follows it with no "|"
			// from there up to the caret, the list is hidden; list 4 opens only when the cleaned
			// prefix is empty.
			if(this.Text.LastIndexOf("槏鄣䵑咊",this.SelectionStart)!=-1) {
				int tmp = this.Text.LastIndexOf("槏鄣䵑咊", this.SelectionStart);
				tmp = this.Text.IndexOf("z", tmp);
				if(tmp != -1) {
					int end = this.Text.IndexOf("|", tmp);
					if(end > this.SelectionStart | end == -1) {
						str_line =  insbuf.Replace("!","");
						str_line =  str_line.Replace("\b","");
						str_line =  str_line.Replace("、","");
						str_line =  str_line.Replace("｝","");
						lista.Hide();
						// 行頭文字記号の候補選択の確認
						if(str_line=="") {
							create_list(4);
						}
						return;
					}
				}
			}

			// Removes "!", "\b", "、" and "｝" and maps "◎" to "ヺ" and "；" to ";", so the tests
			// below see one form.
			str_line = insbuf.Replace("!","");
			str_line = str_line.Replace("\b","");
			str_line = str_line.Replace("、","");
			str_line = str_line.Replace("｝","");
			str_line = str_line.Replace("◎","ヺ");
			str_line = str_line.Replace("；",";");
			insbuf = str_line;
			// The prefix is empty at the start of a line, or when only removed characters precede
			// the caret.
			if(str_line=="") {
				create_list(0);
				return;
			}
			// モードリストの選択
			if(!e) {
				// A line starting with "◊" opens list 1 only when "◊" is the whole prefix;
				// otherwise no list opens.
				if(str_line.Substring(0, 1) == "◊") {
					if(str_line == "◊") {
						create_list(1);
					}
					return;
				}
				// Prefixes of two or more characters are judged by their last character; the
				// replacements fold many symbols into "<" so one test rejects them all. With "ab,"
				// no list opens; with "ヺx", list 2 opens; with "ax", list 3 opens.
				if(str_line.Substring(1) != "") {
					str_line = str_line.Substring(str_line.Length - 1, 1);
					str_line = str_line.Replace("≡", "<");
					str_line = str_line.Replace("≧", "<");
					str_line = str_line.Replace("≦", "<");
					str_line = str_line.Replace("ö", "<");
					str_line = str_line.Replace("Ö", "<");
					str_line = str_line.Replace("＊", "<");
					str_line = str_line.Replace("？", "<");
					str_line = str_line.Replace("＝", "<");
					str_line = str_line.Replace("，", "<");
					str_line = str_line.Replace("↑", "<");
					str_line = str_line.Replace("▼", "<");
					str_line = str_line.Replace("▲", "<");
					str_line = str_line.Replace("*", "<");
					str_line = str_line.Replace(",", "<");
					str_line = str_line.Replace("+", "<");
					str_line = str_line.Replace(".", "<");
					str_line = str_line.Replace("?", "<");
					str_line = str_line.Replace("=", "<");
					// No list opens when the prefix contains ";" and does not start with "□", or
					// when it ends in a folded symbol, ";" or "-".
					if(!(insbuf.IndexOf(";")!=-1 && insbuf.Substring(0,1)!="□") && (str_line != "<" && str_line != ";" && str_line != "-")) {
						if(insbuf.Substring(0,1) == "ヺ") create_list(2); else create_list(3);
					}
				}
			}
		}

		/// <summary>
		/// Called from OnKeyDown only while the list is hidden or being dismissed; it calls
		/// base.OnKeyDown directly, so it does not re-enter this class's override. Control alone is
		/// swallowed.
		/// </summary>
		void KeyPreview(KeyEventArgs e) {
			Keys key = e.Modifiers;
			if(key != Keys.Control) {
				e.Handled = false;
				switch(e.KeyCode) {
					case Keys.Return:
						if(this.SelectionStart > 0) {
							string i_ = "\v";
							string ssi = this.Lines[this.GetLineFromCharIndex(this.SelectionStart)];
							if(ssi.Length > 0) {
								// The new line starts with "\v" and repeats the current line's
								// leading "\b", "｝", "!" and "、" characters. For "!、□abc" the text
								// becomes "\v!、" and then gains "～Ĉ" because "□" follows.
								while(ssi.Substring(0, 1) == "\b" | ssi.Substring(0, 1) == "｝" | ssi.Substring(0, 1) == "!" | ssi.Substring(0, 1) == "、") {
									i_ = i_ + ssi.Substring(0, 1);
									ssi = ssi.Substring(1);
									if(ssi.Length == 0) break;
								}
								if(ssi.Length > 0 && (ssi.Substring(0, 1) == "□" | ssi.Substring(0, 1) == "△" | ssi.Substring(0, 1) == "＊")) {
									i_ = i_ + "～Ĉ";
								}
							}
							e.Handled = true;
							this.SelectedText = i_;
							keypress_check(true);
							this.ImeMode = ImeMode.Off;
						}
						// This test uses the caret after the insertion above.
						if (this.SelectionStart > 1 && this.Text.Substring(this.SelectionStart - 2, 1) == "z") {
							this.SelectedText = "\b";
						}
						break;
				}
				base.OnKeyDown(e);
			} else if(key == Keys.Control) {
				e.Handled = true;
			}
		}

		//ＫｅｙＰｒｅｓｓイベント
		protected override void OnKeyPress(KeyPressEventArgs e) {
			if (controlOrAltDown | shiftDown) {
				return;
			}
			if(e.KeyChar == '\b') {
				return;
			}
			// Space starts as handled (not inserted); the branches below set it back to false when
			// the list stays hidden or the text after the caret starts with "↑", "＊", "，", "Ö" or
			// "ö".
			if(e.KeyChar == ' ') {
				e.Handled = true;
			}

			int j = this.GetLineFromCharIndex(this.GetFirstCharIndexOfCurrentLine());
			int i = this.Lines.Length;
			string s = "";
			if(i != 0) {
				s = this.Lines[j];
				s = s.Replace("｝","").Replace("!","").Replace("、","").Replace("\b","");
			} else {
				s = "";
			}
			// n is the current line's length without the removed characters; when it is zero, only
			// the check with e false runs.
			int n = s.Length;
			if (n > 0) {
				if(lista.Visible == false) {
					keypress_check(true);
					if(lista.Visible == false) {
						e.Handled = false;
					}
					return;
				}

				bool ib = false;
				if (e.KeyChar == ' ') {
					string sp = this.Text.Substring(this.SelectionStart).Replace("!", "").Replace("、", "");
					if (sp != "") {
						if (sp.Substring(0, 1) == "↑" | sp.Substring(0, 1) == "＊" | sp.Substring(0, 1) == "，" | sp.Substring(0, 1) == "Ö" | sp.Substring(0, 1) == "ö") {
							ib = true;
						}
					}
				}

				if (e.KeyChar != '\t' & ib) {
					e.Handled = false;
				}
			} else if(lista.Visible == false) {
				keypress_check(false);
			}
		}

		//ＫｅｙＤｏｗｎイベント(このテストボックスからイベントを発生させる時)
		protected override void OnKeyDown(KeyEventArgs e) {
			// Shift commits the visible selection at once and then returns without calling
			// base.OnKeyDown; Alt and Control only set the flag and return.
			shiftDown = e.Shift;
			controlOrAltDown = false;
			if(e.Shift) {
				if(lista.Visible) {
					pickedWithShift = true;
					KeyFinalize(null, null);
				}
				lista.Hide();
				return;
			} else if(e.Alt) {
				controlOrAltDown = true;
				return;
			} else if(e.Control && e.KeyCode != Keys.Space) {
				controlOrAltDown = true;
				return;
			}
			// The remaining keys start as handled; Ctrl+Space forces the check with e false, so
			// mode lists may open.
			e.Handled = true;
			if(e.KeyCode == Keys.Space && e.Control) {
				keypress_check(false);
				return;
			}
			if(lista.Visible) {
				switch(e.KeyCode) {
					case Keys.Up:
						// Up and Down stop at the ends of the list, while Space below wraps from
						// the last item to index 0.
						if(!(lista.SelectedIndex <= 0)) {
							lista.SelectedIndex--;
						}
						return;
					case Keys.Down:
						if(!(lista.SelectedIndex >= (lista.Items.Count - 1))) {
							lista.SelectedIndex++;
						}
						return;
					case Keys.Back:
						if(lista.Visible) {
							lista.Hide();
							return;
						}
						e.Handled = false;
						return;
				}
				// Any key outside this set, while an item is selected, commits the item; Enter,
				// Tab and letters all end here.
				if(!(
				e.KeyCode == Keys.Space
				|| e.KeyCode == Keys.Left
				|| e.KeyCode == Keys.Right
				|| e.KeyCode == Keys.IMEModeChange
				|| e.KeyCode == Keys.IMEConvert
				|| e.KeyCode == Keys.IMENonconvert
				|| e.KeyCode == Keys.IMEAccept
				|| e.KeyCode == Keys.Alt
				|| e.KeyCode == Keys.ControlKey
				|| e.KeyCode == Keys.Escape
				|| lista.SelectedIndex == -1)) {
					KeyFinalize(null, null);
					return;
				}
				if(e.KeyCode == Keys.Space) {
					if(lista.SelectedIndex >= (lista.Items.Count - 1)) {
						lista.SelectedIndex = 0;
					} else {
						lista.SelectedIndex++;
					}
					e.Handled = true;
					return;
				}
				// Arrows, Escape, IME keys, or having no selection close the list, and the key
				// then goes on through KeyPreview.
				if(!(e.KeyCode == Keys.Alt) && !(e.KeyCode == Keys.ShiftKey) && !(e.KeyCode == Keys.ControlKey)) {
					lista.Hide();
					KeyPreview(e);
				}
			} else {
				// With the list hidden, Space and Tab run the check with e false and Enter with e
				// true; KeyPreview runs only if the list is still hidden.
				if(e.KeyCode == Keys.Space || e.KeyCode == Keys.Tab) {
					keypress_check(false);
				} else if(e.KeyCode == Keys.Return && !e.Shift) {
					keypress_check(true);
				}
				if(!lista.Visible) {
					KeyPreview(e);
				}
			}
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			if(!e.Shift & shiftDown) {
				shiftDown = e.Shift;
				if(pickedWithShift) {
					keypress_check(false);
				}
				return;
			} else if(e.Alt) {
				controlOrAltDown = true; return;
			} else if(e.Control) {
				controlOrAltDown = true; return;
			}
			base.OnKeyUp(e);
		}

		protected override void OnMouseClick(MouseEventArgs e) {
			if(lista.Visible) {
				lista.Hide();
				this.Focus();
			}
			base.OnMouseClick(e);
		}

		/// <summary>
		/// The text from the first "）" onward is dropped and trailing ideographic spaces are
		/// trimmed before the item is inserted.
		/// </summary>
		void KeyFinalize(object o, EventArgs e) {
			string lbuf;
			bool fn = false;
			if (lista.SelectedItem == null) {
				return;
			}
			lbuf = lista.SelectedItem.ToString();
			if(lbuf.IndexOf("）") != -1) {
				lbuf = lbuf.Substring(0, lbuf.IndexOf("）"));
			}
			lbuf = lbuf.TrimEnd('\u3000');
			// For items starting with "■", "＊" or "▽", the caret line's trailing spaces, then
			// tabs, then "｜" are selected so the item replaces them. For "ab\t " this selects 2
			// characters from the line start plus 2; the loop runs once.
			if(lbuf.Substring(0, 1) == "■" | lbuf.Substring(0, 1) == "＊" | lbuf.Substring(0, 1) == "▽")
			{
				string linf = "";
				int n = this.GetLineFromCharIndex(this.GetFirstCharIndexOfCurrentLine());
				int y = this.Lines.Length;

				for(int i = 0; i < y; i++) {
					string c = this.Lines[n].TrimEnd(' ');
					c = c.TrimEnd('\t');
					linf = c.TrimEnd('｜');
					int j = this.GetFirstCharIndexFromLine(n);
					this.Select((j + linf.Length), this.Lines[n].Length - linf.Length);
					break;
				}
			}
			// This item inserts nothing and then sends a synthetic Enter through OnKeyDown.
			if(lbuf == "）\uFE0C") {
				lbuf = "";
				fn = true;
			}
			this.SelectedText = lbuf;
			lista.Hide();
			if(fn) {
				OnKeyDown(new KeyEventArgs(Keys.Return));
			}
			// Inserting a lone "◊" on a line with no other text opens list 1 at once through
			// keypress_check.
			if(lbuf == "◊") {
				int j = this.GetLineFromCharIndex(this.GetFirstCharIndexOfCurrentLine());
				string c = this.Lines[j];
				c = c.Replace("、","").Replace("!","").Replace("｝","").Replace("\b","");
				if(c == lbuf) {
					keypress_check(false);
				}
			}
			this.Focus();
		}

		void ListBoxKeyDown(object o, KeyEventArgs e) {
			switch(e.KeyCode) {
				case Keys.Return:
					KeyFinalize(null, null);
					break;
				default:
					lista.Hide();
					break;
			}
			this.Focus();
		}

		void LostFocusfunc(object o, EventArgs e) {
			lista.Hide();
			this.Focus();
		}
	}
}
