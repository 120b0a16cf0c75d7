/*
 * Console surface for line editing: read cursor and buffer sizes, move the cursor, resize the
 * buffer, write text.
 */
namespace Internal.ReadLine.Abstractions
{
    interface IConsole
    {
        int CursorLeft { get; }
        int CursorTop { get; }
        int BufferWidth { get; }
        int BufferHeight { get; }
        void SetCursorPosition(int left, int top);
        void SetBufferSize(int width, int height);
        void Write(string value);
        void WriteLine(string value);
    }
}
