/*
 * Keeps the gEnemy transforms in a list of SortEntry records ordered by distance from this object,
 * nearest first. Start builds and sorts that list once, and Update refreshes each distance,
 * re-sorts and logs the four nearest. Separately, ZALDATOButtonClick handlers append fixed markers
 * or sent text to content.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyText : MonoBehaviour
{
	public Transform[] gEnemy;
	string content = string.Empty;
	List<Transform> lstMComponent = new List<Transform>();
	List<SortEntry> sortedTFs = new List<SortEntry>();

	// Use this for initialization
	void Start()
	{
		ZALDATOButtonClick.Clicked += AppendSeparator;
		ZALDATOButtonClick.MessageSent += AppendText;
		// Plain assignment replaces any handler already set, unlike the += subscriptions above.
		ZALDATOButtonClick.acHandler = AppendMarker;
		lstMComponent.AddRange(gEnemy);
		foreach (Transform component in lstMComponent)
		{
			SortEntry tf = new SortEntry();
			tf.Target = component.gameObject;
			tf.Distance = Vector3.Distance(this.transform.position, component.position);
			sortedTFs.Add(tf);
		}

		// Sorts ascending by Distance, so index 0 is the nearest; distances 5, 2, 9 become 2, 5,
		// 9.
		sortedTFs.Sort((first, second) => first.Distance.CompareTo(second.Distance));
	}

	void OnDisable()
	{
		ZALDATOButtonClick.Clicked -= AppendSeparator;
		ZALDATOButtonClick.MessageSent -= AppendText;
	}
	// Update is called once per frame
	void Update()
	{

		foreach (Transform component in lstMComponent)
		{
			for (int i = 0; i < sortedTFs.Count; i++)
			{
				// Entries are matched by name because sorting breaks the index alignment with
				// lstMComponent.
				if (component.gameObject.name.Equals(sortedTFs[i].Target.name))
				{
					sortedTFs[i].Distance = Vector3.Distance(this.transform.position, component.position);
				}
			}
		}

		sortedTFs.Sort((first, second) => first.Distance.CompareTo(second.Distance));
		// Reads indexes 0 to 3, so gEnemy needs at least four transforms.
		Debug.LogError(sortedTFs[0].Target.name + ": " + sortedTFs[0].Distance + " vs " + sortedTFs[1].Target.name + ": " + sortedTFs[1].Distance + " vs " + sortedTFs[2].Target.name + ": " + sortedTFs[2].Distance + " vs " + sortedTFs[3].Target.name  + ": " + sortedTFs[3].Distance );
	}

	void AppendSeparator()
	{
		content += "------------";
	}
	void AppendText(object sender, string text)
	{
		content += text.ToString();
	}
	void AppendMarker()
	{
		content += "_+_+_+_+_+_+_+_+_";
	}

	public class SortEntry
	{
		public GameObject Target;
		public float Distance;
	}
}
