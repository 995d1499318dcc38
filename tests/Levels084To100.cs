using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class Levels084To100 : Fixture
{
    // A prefab button whose click calls the action (Instantiate rebinds the listener to the copy).
    private static Collider2D Wire(GameObject root, float x, float y, UnityAction a)
    {
        Button b = Add<Button>("Button", root, x, y, 0.4f, 0.4f);
        b.onClick.AddListener(a);
        return b.GetComponent<Collider2D>();
    }

    [Fact]
    public void Level084()
    {
        GameObject root = NewLevel(84);
        Level084Controller c = Add<Level084Controller>("Panel", root, 0, 0, 4, 3);
        c.linePrefab = Add<Level084Line>("Line", root, 0, 3, 0.1f, 1);
        c.linePrefab.gameObject.SetActive(false);
        c.linesCacheGroup = root.transform;
        c.activeCircle = Obj("Active", root, 0, 2);
        c.activeCircle.SetActive(false);
        c.buttonCollider = Wire(root, 0, -2.5f, c.Show);
        var n = new List<Level084Node>();
        for (int i = 0; i < 3; i++)
        {
            Level084Node node = Obj("N" + i, c.gameObject, i - 1, 0).AddComponent<Level084Node>();
            node.controller = c;
            node.type = (Level084Node.Type)(i == 0 ? 1 : i == 2 ? 2 : 0);
            n.Add(node);
        }
        n[0].links = new List<Level084Node.Link> { new Level084Node.Link { node = n[1] } };
        n[1].links = new List<Level084Node.Link> { new Level084Node.Link { node = n[2] }, new Level084Node.Link { node = n[0] } };
        n[2].links = new List<Level084Node.Link> { new Level084Node.Link { node = n[1] } };
        Level084Cube cube = Obj("Cube", root, 0, 1.8f, typeof(TextMesh)).AddComponent<Level084Cube>();
        cube.defaultValue = 2;
        cube.links = new List<Level084Cube.Link> { new Level084Cube.Link { nodeLeft = n[0], nodeRight = n[1] }, new Level084Cube.Link { nodeLeft = n[1], nodeRight = n[2] } };
        c.cubes = new List<Level084Cube> { cube };
        Load(84);
        Tap("Button");
        Drag("Panel/N0", "Panel/N1");
        AssertClosed();
        DragBy("Panel/N0", 2.3f, 0);
        Wait(2);
        AssertOpened();
    }
}
