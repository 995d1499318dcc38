/*
 * Builds a 6 by 6 grid of wiring tiles from its children, links each tile to its neighbours inside
 * the grid and randomly flips some tiles. After every flip, Check lights each lamp whose tile has
 * an open top and is joined by a chain of open sides to the energy tile, whose bottom must also be
 * open. When every lamp lights, all tiles are turned off and the panel slides away to open the
 * room. CheckConnections searches depth-first, never stepping straight back the way it came, and
 * gives up after 72 steps.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Level085Controller : MonoBehaviour {
    private List<Level085Cell> cells;
    public Level085Cell[] lampCells;
    public GameObject[] lamps;
    
    public Level085Cell energyCell;
    public Collider2D buttonCollider;

    private void Awake() {
       cells = new List<Level085Cell>();
       for (int i = 0; i < transform.childCount; i++) {
           Level085Cell cell = transform.GetChild(i).GetComponent<Level085Cell>();
           if (cell != null) {
               cells.Add(cell);
           }
       }

       for (int i = 0; i < cells.Count; i++) {
           // Children are read six per row: index 10 is row 1, column 4. Top links point to i + 6,
           // the next row in child order.
           int row = i / 6;
           int collumn = i - row * 6;
           
           // The bounds use a fixed 6 by 6 size, so the grid needs exactly 36 tile children in row
           // order.
           if (row + 1 < 6) {
               cells[i].links.Add(
                   new Level085Cell.Link {
                       direction = Level085Cell.Direction.Top,
                       cell = cells[i + 6]
                   });
           }
           if (row - 1 >= 0) {
               cells[i].links.Add(
                   new Level085Cell.Link {
                       direction = Level085Cell.Direction.Bottom,
                       cell = cells[i - 6]
                   });
           }
           if (collumn + 1 < 6) {
               cells[i].links.Add(
                   new Level085Cell.Link {
                       direction = Level085Cell.Direction.Right,
                       cell = cells[i + 1]
                   });
           }
           if (collumn - 1 >= 0) {
               cells[i].links.Add(
                   new Level085Cell.Link {
                       direction = Level085Cell.Direction.Left,
                       cell = cells[i - 1]
                   });
           }

           if (i == 10) {
               for (int j = 0; j < cells[i].links.Count; j++) {
                   Debug.Log(cells[i].links[j].cell.name);
               }
           }
       }

       for (int i = 0; i < cells.Count; i++) {
           // Random.Range with int bounds excludes 2 and is drawn again on each pass. The first
           // pass runs only when it returns 1, and a second pass can never run, so each tile is
           // flipped once about half the time and otherwise not at all.
           for (int j = 0; j < UnityEngine.Random.Range(0, 2); j++) {
               cells[i].SwitchConfiguration();
           }
       }
    }

    public void Check() {
        bool activated = false;
        bool complete = true;
        for (int i = 0; i < lampCells.Length; i++) {
            // The search starts at the lamp tile with Top as its incoming side, so it never leaves
            // through Top; the test below then separately requires the top to be open to feed the
            // lamp.
            bool connected = CheckConnections(lampCells[i], Level085Cell.Direction.Top, 0);
            Debug.Log("-----------------");
            if (connected && !lampCells[i].DirectionOpened(Level085Cell.Direction.Top)) {
                connected = false;
            }

            // Only the first lamp that newly lights during one check plays the sound.
            if (connected && !lamps[i].activeSelf && !activated) {
                AudioManager.Instance.PlaySound("Electricity");
                activated = true;
            }
            
            lamps[i].SetActive(connected);

            if (!connected) {
                complete = false;
            }
        }

        // Turned-off tiles ignore presses and skip Check when a pending flip finishes, so the
        // solve sequence starts only once.
        if (complete) {
            for (int i = 0; i < cells.Count; i++) {
                cells[i].TurnOff();
            }
            
            AudioManager.Instance.PlaySound("Success");
            transform.DOLocalMoveX(10f, 1.0f).OnStart(() => {
                AudioManager.Instance.PlaySound("Toggle");
            }).SetDelay(0.2f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(false);
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.GetCurrentLevel().OpenRoom();
            });
        }
    }

    public bool CheckConnections(Level085Cell cell, Level085Cell.Direction incomeDirection, int iteration) {
        Debug.Log("Check cell: " + cell.name);
        // The cap of 72 bounds the walk, since no visited tiles are recorded and a loop of open
        // sides would otherwise recurse without end.
        if (iteration >= 72) {
            return false;
        }
        
        // The energy tile counts as the goal only if its bottom is open; otherwise the walk passes
        // through it like any other tile.
        if (cell.Equals(energyCell) && cell.DirectionOpened(Level085Cell.Direction.Bottom)) {
            return true;
        }

        for (int i = 0; i < cell.links.Count; i++) {
            Level085Cell.Direction direction = cell.links[i].direction;
            // Skipping the entry side prevents an immediate step back, but longer cycles are still
            // followed until the cap.
            if (incomeDirection == direction) {
                continue;
            }
            
            if (cell.DirectionOpened(direction)) {
                // A step needs this tile's side open and the neighbour's facing side open. The
                // neighbour is then entered with the reversed direction: leaving by Right enters
                // it by Left.
                if (cell.links[i].cell.CanConnectFromDirection(direction)) {
                    bool complete = CheckConnections(cell.links[i].cell, Level085Cell.GetReverseDirection(direction), iteration + 1);
                    if (complete) {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public void Show() {
        AudioManager.Instance.PlaySound("Toggle");
        buttonCollider.enabled = false;
        gameObject.SetActive(true);
        transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
    }
}
