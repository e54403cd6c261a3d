public static class Program
{
    public static void RegisterScenes() { }
    static void Main(string[] args) { }
}
