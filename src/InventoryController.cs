/*
 * Wraps a list of inventory cells. It finds a free cell or the selected one, clears selection and
 * resets cells, and shows the level name in a text field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryController : MonoBehaviour
{
    public List<Cell> cells;
    
    public Text levelName;

    /// <summary>
    /// Returns the first empty cell in list order, or null when every cell is occupied.
    /// </summary>
    public Cell GetFreeCell()
    {
        foreach (var cell in cells)
        {
            if (cell.isEmpty())
            {
                return cell;
            }
        }

        return null;
    }

    /// <summary>
    /// Skips empty cells even when their toggle is on, so a result always holds an item; returns
    /// null when none matches.
    /// </summary>
    public Cell FindSelectedCell()
    {
        foreach (var cell in cells)
        {
            if(!cell.isEmpty())
            {
                if (cell.GetToggle().isOn)
                {
                    return cell;
                }
            }
        }

        return null;
    }

    public void Deselect()
    {
        foreach (var cell in cells)
        {
            cell.GetToggle().isOn = false;
        }
    }

    /// <summary>
    /// Turns toggles off only where a toggle exists, then cleans only occupied cells.
    /// </summary>
    public void Cleanup()
    {
        foreach (var cell in cells)
        {
            if (cell.GetToggle() != null)
            {
                cell.GetToggle().isOn = false;
            }

            if (!cell.isEmpty())
            {
                cell.Clean();
            }
        }
    }

    public void SetLevelName(string name)
    {
        levelName.text = name;
    }
}
