/*
 * Runs a timed click challenge: the first press starts a countdown coroutine, and each later press
 * until it ends adds letters or candles, switching between the two every ten presses. OnEnable
 * reads the persisted start-over count, sets the per-press amounts and writes the intro text.
 * stopPressing waits for a helper delay chosen by that same count, then hides the dialog, reports
 * the totals and credits them through the helper. The press handler and the coroutine share the
 * counters, which are cleared only at the end of the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using GameDataEditor;

public class Event_Love_Dialog_Surprise : MonoBehaviour
{
	public Helper2 helper;
	
	public GameObject dialog;
	public Text text_title;
	public Text text_desc;
	public Text text_result;
	
	/// <summary>
	/// Set by the first press so the countdown coroutine starts only once per round; cleared when
	/// the coroutine finishes.
	/// </summary>
	private bool started;
	private int counter;
	private int counter2;

	private int startOver;
	/// <summary>
	/// Amounts added per press to the letter and candle totals; they rise with the start-over count
	/// and stop rising from 7 on.
	/// </summary>
	private int lSpawn = 2;
	private int cSpawn = 1;

	/// <summary>
	/// False while presses count letters, true while they count candles; flipped every ten presses.
	/// </summary>
	private bool pressType;
	private int pressCounter;

	private void OnEnable()
	{
		// A negative value matches no branch below, so the spawn amounts keep their earlier
		// values.
		startOver = PlayerPrefs.GetInt ("event_startOverCounter", 0);

		if (startOver == 0)
		{
			lSpawn = 2;
			cSpawn = 1;
		}

		if (startOver == 1)
		{
			lSpawn = 3;
			cSpawn = 1;
		}

		if (startOver == 2)
		{
			lSpawn = 3;
			cSpawn = 2;
		}

		if (startOver == 3)
		{
			lSpawn = 4;
			cSpawn = 2;
		}

		if (startOver == 4)
		{
			lSpawn = 4;
			cSpawn = 3;
		}

		if (startOver == 5)
		{
			lSpawn = 5;
			cSpawn = 3;
		}

		if (startOver == 6)
		{
			lSpawn = 5;
			cSpawn = 4;
		}
		
		if(startOver >= 7)
		{
			lSpawn = 6;
			cSpawn = 4;
		}

		// Example at startOver 2: 3 letters and 2 candles per press, shown as "6+2 seconds", "2+1
		// letters" and "1+1 candles".
		if (startOver > 0)
		{
			text_title.text = "You've already unlocked the title: <b>\"Valentine\"</b>";
			text_desc.text = "You have <b>6+" + startOver + " seconds</b> to click the button as fast as you can. The output changes every 10 clicks. Get either <b>2+" + (lSpawn-2) + " letters</b> or <b>1+" + (cSpawn-1) + " candles</b> for every click.";
		}

		// Only the label is reset here; counter and counter2 are zeroed at the end of
		// stopPressing.
		text_result.text = "Letter counter: 0";
		pressType = false;
		pressCounter = 0;
	}

	public void startPressing()
	{
		if (!started)
		{
			StartCoroutine (stopPressing ());
			started = true;
		}

		// Example at startOver 0: presses 1 to 10 give 2 letters each (20 letters), presses 11 to
		// 20 give 1 candle each, and presses 21 to 30 give letters again.
		if (!pressType)
		{
			counter += lSpawn;
		}
		if (pressType)
		{
			counter2 += cSpawn;
		}

		pressCounter++;

		if (pressCounter == 10)
		{
			pressCounter = 0;
			pressType = !pressType;
			text_result.transform.DOScale(new Vector3(1.15f, 1.35f), 0.15f).SetLoops(2, LoopType.Yoyo);
		}

		string add = string.Empty;
		if (counter2 > 0)
		{
			add = "   Candle counter: " + counter2;
		}

		text_result.text = "Letter counter: " + counter + add;
	}

	public IEnumerator stopPressing()
	{
		print ("stopPressing started with " + startOver);

		if(startOver == 0)
		{
			yield return helper.opt_delay_6;
		}
		
		if(startOver == 1)
		{
			yield return helper.opt_delay_7;
		}
		
		if(startOver == 2)
		{
			yield return helper.opt_delay_8;
		}
		
		if(startOver == 3)
		{
			yield return helper.opt_delay_9;
		}
		
		if(startOver == 4)
		{
			yield return helper.opt_delay_10;
		}
		
		if(startOver == 5)
		{
			yield return helper.opt_delay_11;
		}
		
		if(startOver == 6)
		{
			yield return helper.opt_delay_12;
		}
		
		if(startOver >= 7)
		{
			yield return helper.opt_delay_13;
		}
		
		dialog.SetActive (false);
		started = false;
		
		// Summary suffix: a plain full stop with no candles, the singular for one candle, the
		// plural for more.
		string waf = ".";
		if (counter2 > 1)
		{
			waf = " and " + counter2 + " candles.";
		}
		else if(counter2 == 1)
		{
			waf = " and " + counter2 + " candle.";
		}

		helper.triggerAchievement ("Love Reward", "Your Surprise Result", "Got " + counter + " love letters" + waf);
		helper.setBalanceFlow (counter, "Letter");
		helper.setBalanceFlow (counter2, "Candle");

		// Cleared only after the totals have been credited, so the next round starts from zero.
		counter = 0;
		counter2 = 0;
	}
}
