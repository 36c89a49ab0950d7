/*
 * Runs a four-way traffic signal by recoloring twelve materials, a red, yellow and green lamp for
 * each of the ZNeg, ZPlus, XPlus and XNeg approaches. Start sets every approach red and launches
 * SignalsCo, which loops forever; each step calls ControlSignalColor for the lamps and
 * ControlSignalState to keep the four public state strings in step with them. Green durations are
 * static, so all controllers share them and WaitTime changes them for all at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CSignalController : MonoBehaviour {
    
	/// <summary>
	/// Setting a color on a Material changes every renderer that uses it, including lamps on other
	/// signal objects assigned the same materials.
	/// </summary>
	public Material ZNegRm, ZNegGm, ZNegYm;

	public Material ZPlusRm, ZPlusGm, ZPlusYm;

	public Material XNegRm, XNegGm, XNegYm;

	public Material XPlusRm, XPlusGm, XPlusYm;

	private bool IsPlayerEntered;

	/// <summary>
	/// Clearing one of these flags removes that approach from the cycle; the other steps keep it
	/// red.
	/// </summary>
	public bool IsXNegSide = true;

	public bool IsXPlusSide = true;

	public bool IsZNegSide = true;

	public bool IsZPlusSide = true;

	/// <summary>
	/// Counted in one-second steps by SignalsCo starting from 1: a value of 10 gives 9 seconds of
	/// green after the 1-second yellow.
	/// </summary>
	private static int ZNegGreenTime = 10;

	private static int ZPlusGreenTime = 10;

	private static int XPlusGreenTime = 10;

	private static int XNegGreenTime = 10;

	[HideInInspector]
	public string ZNegSignalState = "Red";

	[HideInInspector]
	public string ZPlusSignalState = "Red";

	[HideInInspector]
	public string XNegSignalState = "Red";

	[HideInInspector]
	public string XPlusSignalState = "Red";



	void Start () {

		// Arguments go red, yellow, green per approach, in the order ZNeg, ZPlus, XPlus, XNeg;
		// here only the four red lamps are lit.
		this.ControlSignalColor (Color.red, Color.gray, Color.gray, Color.red, Color.gray, Color.gray, Color.red, Color.gray, Color.gray, Color.red, Color.gray, Color.gray);

        StartCoroutine("SignalsCo");

	}



	/// <summary>
	/// Serves the enabled approaches one at a time, in the order ZNeg, ZPlus, XPlus, XNeg. A
	/// disabled approach is skipped and keeps red. Realtime waits keep the cycle running while
	/// Time.timeScale is zero.
	/// </summary>
	IEnumerator SignalsCo () {

		// Shared counter for all four green waits; it is reset to 1 after each so the next
		// approach counts from the same start.
		int i = 1;


		while (true) {
			if (IsZNegSide) {
				
				
				this.ControlSignalColor (Color.gray, Color.yellow, Color.gray, Color.red, Color.gray,
					Color.gray, Color.red, Color.gray, Color.gray, Color.red, Color.gray, Color.gray);
				this.ControlSignalState ("Yellow", "Red", "Red", "Red");

				yield return new WaitForSecondsRealtime (1f);

				
				this.ControlSignalColor (Color.gray, Color.gray, Color.green, Color.red, Color.gray,
					Color.gray, Color.red, Color.gray, Color.gray, Color.red, Color.gray, Color.gray);
				this.ControlSignalState ("Green", "Red", "Red", "Red");

				// A green time of 1 or less skips this loop, so the following yellow replaces this
				// green in the same frame and it is never seen.
				while (i < ZNegGreenTime) {
					yield return new WaitForSecondsRealtime (1f);
					i++;
				}

				i = 1;
			}

			if (IsZPlusSide) {
				this.ControlSignalColor (Color.red, Color.gray, Color.gray, Color.gray, Color.yellow, Color.gray,
					Color.red, Color.gray, Color.gray, Color.red, Color.gray, Color.gray);
				this.ControlSignalState ("Red", "Yellow", "Red", "Red");

				yield return new WaitForSecondsRealtime (1f);

				this.ControlSignalColor (Color.red, Color.gray, Color.gray, Color.gray, Color.gray, Color.green,
					Color.red, Color.gray, Color.gray, Color.red, Color.gray, Color.gray);
				this.ControlSignalState ("Red", "Green", "Red", "Red");

				while (i < ZPlusGreenTime) {
					yield return new WaitForSecondsRealtime (1f);
					i++;
				}

				i = 1;

			}

			if (IsXPlusSide) {
				this.ControlSignalColor (Color.red, Color.gray, Color.gray, Color.red, Color.gray,
					Color.gray, Color.gray, Color.yellow, Color.gray, Color.red, Color.gray, Color.gray);
				this.ControlSignalState ("Red", "Red", "Yellow", "Red");

				yield return new WaitForSecondsRealtime (1f);

				this.ControlSignalColor (Color.red, Color.gray, Color.gray, Color.red, Color.gray,
					Color.gray, Color.gray, Color.gray, Color.green, Color.red, Color.gray, Color.gray);
				this.ControlSignalState ("Red", "Red", "Green", "Red");

				while (i < XPlusGreenTime) {
					yield return new WaitForSecondsRealtime (1f);
					i++;
				}

				i = 1;

			}

			if (IsXNegSide) {
				this.ControlSignalColor (Color.red, Color.gray, Color.gray, Color.red, Color.gray,
					Color.gray, Color.red, Color.gray, Color.gray, Color.gray, Color.yellow, Color.gray);
				this.ControlSignalState ("Red", "Red", "Red", "Yellow");

				yield return new WaitForSecondsRealtime (1f);

				this.ControlSignalColor (Color.red, Color.gray, Color.gray, Color.red, Color.gray,
					Color.gray, Color.red, Color.gray, Color.gray, Color.gray, Color.gray, Color.green);
				this.ControlSignalState ("Red", "Red", "Red", "Green");

				while (i < XNegGreenTime) {
					yield return new WaitForSecondsRealtime (1f);
					i++;
				}

				i = 1;

			}

		}
	}


    
	/// <summary>
	/// Each parameter shadows the material field of the same name and becomes that field's color;
	/// the parameter order is red, yellow, green per approach, not the R, G, Y order of the field
	/// declarations.
	/// </summary>
	void ControlSignalColor (

		                    Color ZNegRm, Color ZNegYm, Color ZNegGm,
		                    Color ZPlusRm, Color ZPlusYm, Color ZPlusGm,
		                    Color XPlusRm, Color XPlusYm, Color XPlusGm,
		                    Color XNegRm, Color XNegYm, Color XNegGm) {
        
		this.ZNegRm.color = ZNegRm;
		this.ZNegYm.color = ZNegYm;
		this.ZNegGm.color = ZNegGm;
        
		this.ZPlusRm.color = ZPlusRm;
		this.ZPlusYm.color = ZPlusYm;
		this.ZPlusGm.color = ZPlusGm;
        
		this.XPlusRm.color = XPlusRm;
		this.XPlusYm.color = XPlusYm;
		this.XPlusGm.color = XPlusGm;
        
		this.XNegRm.color = XNegRm;
		this.XNegYm.color = XNegYm;
		this.XNegGm.color = XNegGm;

	}

	/// <summary>
	/// Parameters list XPlus before XNeg but are stored by name, so callers pass states in the same
	/// approach order as ControlSignalColor.
	/// </summary>
	void ControlSignalState (string ZNegSignalState, string ZPlusSignalState, string XPlusSignalState, string XNegSignalState) {
		this.ZNegSignalState = ZNegSignalState;
		this.ZPlusSignalState = ZPlusSignalState;
		this.XNegSignalState = XNegSignalState;
		this.XPlusSignalState = XPlusSignalState;

	}

	/// <summary>
	/// SignalsCo reads these statics on every check of its wait loop, so a change takes effect
	/// during a green already in progress.
	/// </summary>
	void WaitTime (int ZNegGreenTime, int ZPlusGreenTime, int XPlusGreenTime, int XNegGreenTime) {
		CSignalController.ZNegGreenTime = ZNegGreenTime;
		CSignalController.ZPlusGreenTime = ZPlusGreenTime;
		CSignalController.XPlusGreenTime = XPlusGreenTime;
		CSignalController.XNegGreenTime = XNegGreenTime;

	}


}
