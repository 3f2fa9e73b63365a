// Stand-in for NGUI's TypewriterEffect: reveals its label's text over time.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the UILabel's text charsPerSecond characters a second; onFinished runs once all of it shows.
/// The text is read from the label on the first Update after the effect is added or reset.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText;
	float mShown;
	bool mActive = true;
	bool mReset = true;

	public bool isActive
	{
		get { return mActive; }
	}

	public void ResetToBeginning()
	{
		mActive = true;
		mReset = true;
	}

	public void Finish()
	{
		if (!mActive) return;
		ReadText();
		mShown = mFullText.Length;
		Show();
	}

	void Update()
	{
		if (!mActive) return;
		ReadText();
		mShown += charsPerSecond * Time.deltaTime;
		Show();
	}

	void ReadText()
	{
		if (!mReset) return;
		mLabel = GetComponent<UILabel>();
		mFullText = mLabel.text;
		mShown = 0f;
		mReset = false;
	}

	void Show()
	{
		int count = System.Math.Min((int)mShown, mFullText.Length);
		mLabel.text = mFullText.Substring(0, count);
		if (count < mFullText.Length) return;
		mActive = false;
		EventDelegate.Execute(onFinished);
	}
}
