/*
 * Sends WriteLine(string) calls on this TextWriter to the LogHandler given to SetOutputHandler,
 * which must be set before the first WriteLine.
 */
using System.Text;
using System.IO;

using AutoComplete;

namespace JALRIBEX
{
    public class Pseudo_Debug : TextWriter
    {
        private AutoComplete.LogHandler output;
        public void SetOutputHandler(AutoComplete.LogHandler ac)
        {
            this.output = ac;
        }
        public override void WriteLine(string value)
        {
            this.output(value);
        }
        public override Encoding Encoding
        {
            get { return Encoding.Unicode; }
        }
    }
}
