using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one FMPopup at a time: a popup opened while another is open waits and opens when that one
/// closes. Autoclosing popups are counted down here and closed at zero.
/// </summary>
public class FMPopupManager : MonoBehaviour
{
	[SerializeField]
	private FMPopup helpPopup;
	[SerializeField]
	private FMPopup adsRemovedPopup;

	private readonly Queue<FMPopup> waiting = new Queue<FMPopup>();

	protected FMPopup ActivePopup { get; private set; }

	public void OpenHelp()
	{
		Open(helpPopup);
	}

	public void OpenAdsRemoved()
	{
		Open(adsRemovedPopup);
	}

	public bool AnyPopupOpen()
	{
		return ActivePopup != null;
	}

	public void CloseActive()
	{
		if (ActivePopup == null)
		{
			return;
		}
		FMPopup popup = ActivePopup;
		ActivePopup = null;
		popup.Close();
		if (waiting.Count > 0)
		{
			Open(waiting.Dequeue());
		}
	}

	protected void Open(FMPopup popup)
	{
		if (ActivePopup != null)
		{
			waiting.Enqueue(popup);
			return;
		}
		ActivePopup = popup;
		popup.Open();
	}

	private void Update()
	{
		if (ActivePopup != null && ActivePopup.IsAutoclosingPopup)
		{
			ActivePopup.currentShowTime -= Time.deltaTime;
			if (ActivePopup.currentShowTime <= 0)
			{
				CloseActive();
			}
		}
	}
}
