// Stand-in for the garage's paging scroll view, a UI add-on that is not part of this code: its
// pages are the children of its object, and it moves one page at a time within them.
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
	public int _currentPage;

	public void NextScreen()
	{
		if (_currentPage < transform.childCount - 1) _currentPage++;
	}

	public void PreviousScreen()
	{
		if (_currentPage > 0) _currentPage--;
	}
}
