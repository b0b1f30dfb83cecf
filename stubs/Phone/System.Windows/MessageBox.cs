// Stand-in for System.Windows.MessageBox of the Windows Phone SDK: the message is printed, and the
// answer to one with OK and Cancel is the next input line of the console phone.
using System;

namespace System.Windows
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("message: " + caption + ": " + messageBoxText);
            if (button == MessageBoxButton.OK)
                return MessageBoxResult.OK;

            var Answer = Console.ReadLine();
            Console.WriteLine("> " + Answer);
            return Answer?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        OK,
        Cancel
    }
}
