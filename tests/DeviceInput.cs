using AndroidHost;
using Xunit;

namespace SolmeVik.Tests
{
    public static class DeviceInput
    {
        /// <summary>Performs a command as the host does and returns the screen; a command the screen refuses, or a crash, fails the test.</summary>
        public static string Input(this Device device, string command)
        {
            var screen = device.Send(command);
            // The command leads the message, so a failure names the refused step.
            Assert.False(screen.StartsWith("! "), command + ": " + screen);
            // Unlike a refusal, a crash may appear anywhere in the screen, not only at its start.
            Assert.DoesNotContain("! crash:", screen);
            return screen;
        }

        /// <summary>Performs the commands one after another, as Input does.</summary>
        public static void Do(this Device device, params string[] commands)
        {
            foreach (var command in commands)
                device.Input(command);
        }
    }
}
