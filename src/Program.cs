/// <summary>
/// Entry point: creates a Game and hands control to its Run method.
/// </summary>
public static class Program
{
    private static void Main() {
        var game = new Game();
        game.Run();
    }
}
