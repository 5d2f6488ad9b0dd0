// Stand-in for the NetCoreAudio package (the audio device), which the NuGet registry here does not serve.
// This machine has no sound device: Play checks the file, prints its name, counts as playing for a
// time that grows with the file's size, then stops. Only the members that the project calls.
namespace NetCoreAudio
{
    public class Player
    {
        // Bytes per second of a 128 kbit/s mp3.
        private const int BytesPerSecond = 16000;

        public bool Playing { get; private set; }

        public Task Play(string fileName)
        {
            var length = new FileInfo(fileName).Length;
            Console.WriteLine($"[NetCoreAudio] playing {fileName}");
            Playing = true;
            _ = Task.Delay(TimeSpan.FromSeconds((double)length / BytesPerSecond)).ContinueWith(_ => Playing = false);
            return Task.CompletedTask;
        }
    }
}
