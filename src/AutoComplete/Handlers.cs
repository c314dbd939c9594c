/*
 * Declares the callback signatures used to pass on log lines, messages and sizes.
 */
namespace AutoComplete
{
    public delegate void LogHandler(string line);
    public delegate void MessageHandler(string message);
    public delegate void ResizeHandler(int width, int height);
}
