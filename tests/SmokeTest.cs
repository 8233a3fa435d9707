using Xunit;
public class SmokeTest : GameTest
{
    [Fact]
    public void Starts() { Start(); Play("wait 1", "look"); }
}
