/*
 * Runs a color-mixing code in steps. Stone buttons call PerformColor, which combines up to two
 * presses into one color. EnterColor adds that color to a per-color tally. ApplyInput compares the
 * tally with the current step's requirements, then either advances or drops back to step 0, and
 * clears the tally in both cases. UpdateState shows the gems of the current step and marks
 * finished steps on the indicators.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Level080Controller : MonoBehaviour
{
	public enum PuzzleColor
	{
		Red,
		Yellow,
		Blue,
		Purple,
		Green,
		Orange,

		None,
		Mix
	}

	[Serializable]
	public class GemData
	{
		public SpriteRenderer gem;
		public Level080Controller.PuzzleColor color;
	}
	[Serializable]
	public class StepData
	{
		public void ShowGems(Level080Controller ctrl)
		{
			for (int i = 0; i < gems.Length; i++)
			{
				gems[i].gem.color = ctrl.GetTint(gems[i].color);
				gems[i].gem.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Only the first requirements.Length entries are compared. input is indexed by PuzzleColor
		/// value, so requirements[i] is the needed count of color i, and requirements can be at
		/// most six long.
		/// </summary>
		public bool CheckInput(int[] input)
		{
			for (int i = 0; i < requirements.Length; i++)
			{
				if (requirements[i] != input[i])
				{
					return false;
				}
			}
			return true;
		}

		public Level080Controller.GemData[] gems;
		public int[] requirements;
	}

	[Serializable]
	public class ColorInfo
	{
		public Level080Controller.PuzzleColor color;
		public Color tint;
	}

	public Collider2D chainCollider;

	public Level080Controller.StepData[] puzzleSteps;
	public SpriteRenderer[] gems;
	public SpriteRenderer[] indicators;
	public Level080Controller.ColorInfo[] colors;
	public Sprite whiteColorSprite;
	public Sprite indicatorOn;
	public Sprite indicatorOff;

	private int _currentStep;
	/// <summary>
	/// There is one counter for each mixable color, Red through Orange (indices 0–5); None and Mix
	/// have no slot.
	/// </summary>
	private int[] _currenInput = new int[6];
	private Level080Controller.PuzzleColor _performedColor = Level080Controller.PuzzleColor.None;

	private void Start()
	{
		UpdateState();
	}

	public Color GetTint(Level080Controller.PuzzleColor col)
	{
		for (int i = 0; i < colors.Length; i++)
		{
			if (colors[i].color == col)
			{
				return colors[i].tint;
			}
		}
		// Colors without a ColorInfo entry, such as None or Mix, fall back to white.
		return Color.white;
	}

	public Level080Controller.PuzzleColor GetPerformedColor()
	{
		return _performedColor;
	}

	public void UpdateState()
	{
		for (int i = 0; i < gems.Length; i++)
		{
			gems[i].color = Color.white;
			gems[i].gameObject.SetActive(false);
		}

		// Once every step is done, no gems are shown.
		if (_currentStep < puzzleSteps.Length)
		{
			puzzleSteps[_currentStep].ShowGems(this);
		}

		for (int j = 0; j < indicators.Length; j++)
		{
			// Indicators below the current step index are finished steps and turn green; for
			// example, at step 2 indicators 0 and 1 are green.
			if (j < _currentStep)
			{
				indicators[j].color = Color.green;
			}
			else
			{
				indicators[j].color = Color.white;
			}
		}
	}

	public void PerformColor(Level080Controller.PuzzleColor color)
	{
		// The first press stores its color. A second press on Blue, Yellow or Red mixes:
		// Blue+Yellow or Yellow+Blue gives Green, Blue+anything else gives Purple, Red+Blue gives
		// Purple, and Yellow or Red plus anything else gives Orange. Red then Yellow gives Orange.
		// Any other held color, including a mixed one, becomes Mix, so a third press always yields
		// Mix.
		if (_performedColor == Level080Controller.PuzzleColor.None)
		{
			_performedColor = color;
		}
		else
		{
			switch (_performedColor)
			{
			case Level080Controller.PuzzleColor.Blue:
				if (color == Level080Controller.PuzzleColor.Yellow)
				{
					_performedColor = Level080Controller.PuzzleColor.Green;
				}
				else
				{
					_performedColor = Level080Controller.PuzzleColor.Purple;
				}
				break;
			case Level080Controller.PuzzleColor.Yellow:
				if (color == Level080Controller.PuzzleColor.Blue)
				{
					_performedColor = Level080Controller.PuzzleColor.Green;
				}
				else
				{
					_performedColor = Level080Controller.PuzzleColor.Orange;
				}
				break;
			case Level080Controller.PuzzleColor.Red:
				if (color == Level080Controller.PuzzleColor.Blue)
				{
					_performedColor = Level080Controller.PuzzleColor.Purple;
				}
				else
				{
					_performedColor = Level080Controller.PuzzleColor.Orange;
				}
				break;
			default:
				_performedColor = Level080Controller.PuzzleColor.Mix;
				break;
			}
		}
	}

	public void EnterColor()
	{
		if (_performedColor != Level080Controller.PuzzleColor.None)
		{
			// Mix (value 7) has no slot, so it is dropped, but the held color is still reset.
			if ((int)_performedColor < _currenInput.Length)
			{
				_currenInput[(int)_performedColor]++;
			}
			_performedColor = Level080Controller.PuzzleColor.None;
		}
	}

	public void ApplyInput()
	{
		// This needs _currentStep below puzzleSteps.Length; on completion the chain collider is
		// disabled.
		if (puzzleSteps[_currentStep].CheckInput(_currenInput))
		{
			_currentStep++;
			UpdateState();
			AudioManager.Instance.PlaySound("Success");
			if (_currentStep >= puzzleSteps.Length)
			{
				chainCollider.enabled = false;
				AudioManager.Instance.PlaySound("OpenDoors");
				GameManager.Instance.GetCurrentLevel().OpenRoom();
			}
		}
		else
		{
			AudioManager.Instance.PlaySound("Error");
			_currentStep = 0;
			UpdateState();
			// DOKill(true) completes any running punch first, so repeated errors do not add up
			// their offsets.
			base.transform.DOKill(true);
			base.transform.DOPunchPosition(new Vector3(0.3f, 0.3f, 0f), 1f, 10, 1f, false);
		}
		// The tally is cleared after either outcome, so each click judges only the colors entered
		// since the previous click.
		for (int i = 0; i < _currenInput.Length; i++)
		{
			_currenInput[i] = 0;
		}
	}
}
