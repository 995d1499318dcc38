using DG.Tweening;
using UnityEngine;
using Xunit;

public class Levels032To048 : Fixture
{
    private static void Select(int i)
    {
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell" + i));
        Host.Seconds(0.2f);
    }

    private static void Keys(string s)
    {
        foreach (char c in s)
        {
            Host.Tap(GameObject.Find("/Interface/KeyboardWrapper/Keyboard/Panel/Key" + c));
        }
        Host.Seconds(0.2f);
    }

    [Fact]
    public void Level032()
    {
        GameObject root = NewLevel(32);
        Level032Keyboard pad = Add<Level032Keyboard>("Pad", root, 1, -1, 0.6f, 0.6f);
        pad.hint = Art("Hint", root, -1, 1);
        LevelKeyboardController kc = pad.gameObject.AddComponent<LevelKeyboardController>();
        kc.validPassword = "4170";
        kc.onValidPasswordEntered = "OnLockOpened";
        kc.onValidPasswordEnteredComponent = pad;
        Load(32);
        Tap("Pad", 1.2f);
        Keys("1234");
        AssertClosed();
        Keys("4170");
        AssertOpened();
    }
}
