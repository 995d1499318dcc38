using UnityEngine;
using Xunit;

public class Levels001To014 : Fixture
{
    [Fact]
    public void Level001()
    {
        GameObject root = NewLevel(1);
        Add<Level001Button>("Button", root, 1.6f, 0, 0.4f, 0.4f);
        Load(1);
        Tap("Button");
        AssertOpened();
    }
}
