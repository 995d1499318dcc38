/*
 * The four button indexes are compared with four stored combinations. A combination matched for
 * the first time fades its figure and is marked found. When all four are found, the buttons are
 * disabled, the field rises and the room opens after that tween.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class Level040Controller : MonoBehaviour
{
    private bool[] state = new bool[4];
    public Level040Button[] buttons;
    public SpriteRenderer[] figures;
    private int[][] combinations = new int[][]
    {
        new int[]
        {
            5,
            1,
            0,
            6
        },
        new int[]
        {
            1,
            6,
            0,
            5
        },
        new int[]
        {
            4,
            2,
            1,
            6
        },
        new int[]
        {
            0,
            6,
            6,
            0
        }
    };
    public Transform field;
    private int[] tmpIndexes = new int[4];

    public void Check()
    {
        // tmpIndexes holds four entries, so this copy expects no more than four buttons.
        for (int i = 0; i < this.buttons.Length; i++)
        {
            this.tmpIndexes[i] = this.buttons[i].index;
        }
        for (int i = 0; i < this.combinations.Length; i++)
        {
            // SequenceEqual compares the entries in order, so every button must match its slot in
            // the row. A found combination stays found after the buttons move on.
            if (!this.state[i] && Enumerable.SequenceEqual<int>(this.tmpIndexes, this.combinations[i]))
            {
                AudioManager.Instance.PlaySound("Spell");
                this.figures[i].DOFade(0.2f, 1f);
                this.state[i] = true;
            }
        }
        // Combinations can be found in any order, over separate checks.
        for (int i = 0; i < this.state.Length; i++)
        {
            if (!this.state[i])
            {
                return;
            }
        }
        for (int i = 0; i < this.buttons.Length; i++)
        {
            this.buttons[i].enabled = false;
        }
        AudioManager.Instance.PlaySound("Wind");
        this.field.DOLocalMoveY(4f, 1f, false).SetEase(Ease.InOutExpo).OnComplete(delegate
        {
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        });
    }
}
