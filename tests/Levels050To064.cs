using System.Linq;
using UnityEngine;
using Xunit;

public class Levels050To064 : Fixture
{
    static int Played(string clip) { return AudioSource.PlayedClips.Count(c => c == clip); }

    [Fact]
    public void Level050()
    {
        GameObject board = Obj("Board", NewLevel(50), 0, 0, typeof(Level050Controller));
        Sprite sa = Sprite(), sb = Sprite();
        Level050Controller c = board.GetComponent<Level050Controller>();
        c.cells = new[] { Add<Level050Cell>("A", board, -1, 0), Add<Level050Cell>("B", board, 1, 0) };
        for (int i = 0; i < 2; i++)
        {
            c.cells[i].controller = c;
            c.cells[i].GetComponent<SpriteRenderer>().sprite = i == 0 ? sb : sa;
            c.cells[i].requiredSprite = i == 0 ? sa : sb;
        }
        c.cells[1].rotationIndex = 3;
        Load(50);
        Tap("Board/B", 0.4f);
        Tap("Board/B", 0.8f);
        AssertClosed();
        Tap("Board/A", 0.4f);
        Tap("Board/B", 2.2f);
        AssertOpened();
        Assert.Equal(1, Played("Success"));
    }
}
