using UnityEngine;
using Xunit;

public class Levels065To083 : Fixture
{
    [Fact]
    public void Level066()
    {
        GameObject root = NewLevel(66);
        Level066Controller c = Obj("Controller", root, 0, 0).AddComponent<Level066Controller>();
        Sprite[] sprites = { Sprite(), Sprite(), Sprite() };
        c.buttons = new Level066PictureButton[2];
        for (int i = 0; i < 2; i++)
        {
            c.buttons[i] = Add<Level066PictureButton>("Button" + i, root, i - 0.5f, 0);
            c.buttons[i].sprites = sprites;
            c.buttons[i].targetSprite = sprites[i + 1];
            c.buttons[i].controller = c;
        }
        Load(66);
        Tap("Button0");
        Tap("Button1");
        Tap("Button1");
        AssertOpened();
    }

    [Fact]
    public void Level073()
    {
        GameObject root = NewLevel(73);
        Level073Minigame m = Obj("Board", root, 0, 0).AddComponent<Level073Minigame>();
        m.activeSprite = Sprite();
        m.disabledSprite = Sprite();
        m.cells = new Level073Cell[3];
        for (int i = 0; i < 3; i++)
        {
            m.cells[i] = Add<Level073Cell>("Cell" + i, m.gameObject, i - 1, 0, 0.9f, 0.9f);
            m.cells[i].controller = m;
            m.cells[i].required = i != 1;
        }
        Load(73);
        Tap("Board/Cell0");
        Tap("Board/Cell1");
        Tap("Board/Cell2");
        AssertClosed();
        Tap("Board/Cell1");
        AssertOpened();
    }

    [Fact]
    public void Level078()
    {
        GameObject root = NewLevel(78);
        Level078Controller c = Obj("Controller", root, 0, 0).AddComponent<Level078Controller>();
        c.levelTransform = root.transform;
        c.password = new Level078Picture[3];
        for (int i = 0; i < 3; i++)
        {
            c.password[2 - i] = Add<Level078Picture>("Picture" + i, root, i - 1, 1);
            c.password[2 - i].controller = c;
        }
        Load(78);
        Tap("Picture0", 0.6f);
        AssertClosed();
        foreach (string p in new[] { "Picture2", "Picture1", "Picture0" }) Tap(p, 0.6f);
        AssertOpened();
    }
}
