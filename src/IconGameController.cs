/*
 * Fills a fixed set of icon tiles with entries picked at random from ZALDATOData.lstIcon. Each
 * picked entry's id, image URL and uri are copied onto the tile's GameItem, and the id is recorded
 * in resultitem.NetworkIds. Each public entry point checks HasImageCache: with a cache it fills at
 * once, otherwise it stores a parameterless handler on ZALDATOInitAds.acFinishLoadIcon, so the
 * fill waits until that handler is invoked. All fill routines share one shuffle-and-assign body
 * and differ only in whether they start at tile 0 or tile 1 and whether they activate or
 * deactivate the tiles. NetworkIds is shared by every fill and only grows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class IconGameController : MonoBehaviour
{
	/// <summary>
	/// Tiles are filled in array order, and the array length caps how many distinct lstIcon entries
	/// one fill draws; a tile without a GameItem component is left untouched.
	/// </summary>
	public GameObject[] icons;

	/// <summary>
	/// NetworkIds is created lazily by the first fill and then appended to by each fill; nothing
	/// here clears it, so two fills over 4 tiles leave 8 ids.
	/// </summary>
	ZALDATO.NetworkHolder resultitem = new ZALDATO.NetworkHolder();

	/// <summary>
	/// Unity entry point: fills every tile and shows it, either now or once icon loading reports
	/// completion.
	/// </summary>
	public void Start() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			ShowIcons();
		} else {
			// Assigning replaces any handler an earlier entry point stored, so if several entry
			// points run before loading ends, the field holds only the last one's handler.
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedShowIcons;
		}
	}

	/// <summary>
	/// Fills tiles 0 to icons.Length-1 and activates each one that has a GameItem.
	/// </summary>
	void ShowIcons() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		// Sorting the indices 0..Count-1 by a random key and keeping the first icons.Length gives
		// distinct indices in random order, at most min(Count, icons.Length) of them; for example,
		// Count 5 with 3 tiles might give [3, 0, 4].
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		// If lstIcon is empty, the list above is empty and the modulo below divides by zero,
		// throwing at the first tile that has a GameItem.
		for (int i = 0; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			// A skipped tile still uses up its position i, so its shuffled slot goes unused and no
			// id is recorded for it.
			if (!StageValidator.IsNull(gameItem))
			{
				// With fewer entries than tiles the index wraps: Count 2 and 4 tiles gives
				// listRamdom of length 2, so tiles 0 to 3 read slots 0, 1, 0, 1 and entries
				// repeat; with Count at least icons.Length, i % Count is just i.
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(true);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Deferred handler for ShowIconsFromCacheOrReload: fills from tile 1 on and hides those tiles.
	/// </summary>
	void OnLoadedPrepareAfterFirstB() {
		PrepareIconsAfterFirstHiddenB();
	}

	/// <summary>
	/// With a cache, fills and shows every tile now; otherwise the same fill runs through the load
	/// handler.
	/// </summary>
	public void StartIconSetupWhenCached() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			ShowIconsShuffled();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedShowIconsShuffled;
		}
	}

	/// <summary>
	/// Produces the same result as ShowIcons, using method syntax for the shuffle and continue for
	/// tiles without a GameItem.
	/// </summary>
	void ShowIconsFromList() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = Enumerable.Range (0, ZALDATO.ZALDATOData.lstIcon.Count)
			.OrderBy (arg => random.Next ())
			.Take (icons.Length)
			.ToList ();
		for (int i = 0; i < icons.Length; i++) {
			ZALDATO.GameItem gameItem = icons [i].GetComponent<ZALDATO.GameItem> ();

			if (StageValidator.IsNull (gameItem))
				continue;
			gameItem.id = ZALDATO.ZALDATOData.lstIcon [listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
			gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon [listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
			gameItem.uri = ZALDATO.ZALDATOData.lstIcon [listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
			icons [i].SetActive (true);
			this.resultitem.NetworkIds.Add (gameItem.id);
		}
	}

	/// <summary>
	/// The cached branch and the deferred branch both fill and show every tile, through two
	/// separate but equivalent routines.
	/// </summary>
	public void ShowIconsOnCacheOrLoad() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			ShowIconsShuffledAlt();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedShowIconsFromList;
		}
	}

	/// <summary>
	/// With a cache, every tile is filled and hidden; the deferred fill skips tile 0 and also hides
	/// the tiles.
	/// </summary>
	public void ShuffleIconsOnCacheOrAd() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			PrepareIconsHiddenAlt();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedPrepareAfterFirst;
		}
	}

	/// <summary>
	/// Both branches end in a fill that starts at tile 1 and hides the tiles, so tile 0 keeps its
	/// content and active state either way.
	/// </summary>
	public void ShuffleIconsIfCached() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			PrepareIconsAfterFirstHidden();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedPrepareAfterFirst;
		}
	}

	/// <summary>
	/// Starting at 1 leaves tile 0 unchanged; when Count is at least icons.Length, shuffled slot 0
	/// is drawn but never read, and at most icons.Length-1 ids are added.
	/// </summary>
	void PrepareIconsAfterFirstHiddenB() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 1; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				// The tile is given its data and its id is recorded even though the tile is
				// deactivated.
				this.icons[i].SetActive(false);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Load handler that fills and shows every tile.
	/// </summary>
	void OnLoadedShowIconsShuffled() {
		ShowIconsShuffled();
	}

	/// <summary>
	/// Fills every tile but deactivates it, so the ids are recorded while no tile is visible.
	/// </summary>
	void PrepareIconsHiddenAlt() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 0; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(false);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Load handler that fills from tile 1 on and hides those tiles.
	/// </summary>
	void OnLoadedPrepareAfterFirstAlt() {
		PrepareIconsAfterFirstHiddenAlt();
	}

	/// <summary>
	/// Fills every tile and deactivates it; this is the deferred branch of ShowIconsWhenLoaded.
	/// </summary>
	void PrepareIconsHidden() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 0; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(false);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Fills from tile 1 on and activates those tiles; tile 0 keeps whatever it already had.
	/// </summary>
	void ShowIconsAfterFirst() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 1; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(true);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Fills every tile and deactivates it; used only by the cached branch of
	/// ShuffleIconsOffsetOneOnLoad.
	/// </summary>
	void PrepareIconsHiddenB() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 0; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(false);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Fills from tile 1 on and shows those tiles; this is the cached branch of
	/// ShowIconsFromCacheOrReload.
	/// </summary>
	void ShowIconsAfterFirstAlt() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 1; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(true);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Runs the same hidden fill that starts at tile 1 as OnLoadedPrepareAfterFirstAlt.
	/// </summary>
	void OnLoadedPrepareAfterFirst() {
		PrepareIconsAfterFirstHiddenAlt();
	}

	/// <summary>
	/// Shared by several entry points on both branches: it leaves tile 0 alone and deactivates the
	/// other tiles after filling them.
	/// </summary>
	void PrepareIconsAfterFirstHiddenAlt() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 1; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(false);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Fills every tile and activates it; the cached and deferred paths of several entry points
	/// call it.
	/// </summary>
	void ShowIconsShuffled() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 0; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(true);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	public void ShowIconsOnLoadAlt() {
		// With an image cache, the tiles are filled straight away from lstIcon in its current
		// state.
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			PrepareIconsAfterFirstHiddenAlt();
		} else {
			// With no cache, filling waits for icon loading, and the tiles are shown rather
			// than hidden as on the other branch.
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedShowIconsShuffled;
		}
	}

	/// <summary>
	/// Fills from tile 1 on and deactivates those tiles, the same as
	/// PrepareIconsAfterFirstHiddenAlt.
	/// </summary>
	void PrepareIconsAfterFirstHidden() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 1; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(false);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	public void ShowCachedIconsOrDefer() {
		// With an image cache, all tiles are filled and shown immediately. Otherwise this waits
		// for loading.
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			ShowIconsShuffled();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedShowIconsFromList;
		}
	}

	/// <summary>
	/// Load handler that fills and shows every tile.
	/// </summary>
	void OnLoadedShowIconsFromList() {
		ShowIconsFromList();
	}

	/// <summary>
	/// With a cache, every tile is shown; without one, the later fill skips tile 0 and hides the
	/// rest, so the visible result depends on which branch runs.
	/// </summary>
	public void ShowIconsOrDeferLoad() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			ShowIconsFromList();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedPrepareAfterFirstAlt;
		}
	}

	/// <summary>
	/// Load handler that fills every tile hidden.
	/// </summary>
	void OnLoadedPrepareIconsHidden() {
		PrepareIconsHidden();
	}

	/// <summary>
	/// Both branches skip tile 0; the cached fill shows tiles 1 and up, while the deferred fill
	/// hides them.
	/// </summary>
	public void ShowIconsFromCacheOrReload() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			ShowIconsAfterFirstAlt();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedPrepareAfterFirstB;
		}
	}

	/// <summary>
	/// With a cache, every tile is filled hidden; without one, every tile is filled and shown once
	/// loading completes.
	/// </summary>
	public void ShowIconsOnCacheOrReload() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			PrepareIconsHiddenAlt();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedShowIconsFromList;
		}
	}

	public void ShuffleIconsOffsetOneOnLoad() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			// With an image cache, every tile is filled and hidden. Otherwise the deferred fill
			// skips tile 0.
			PrepareIconsHiddenB();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedPrepareAfterFirstAlt;
		}
	}

	/// <summary>
	/// Load handler registered by Start; fills and shows every tile.
	/// </summary>
	void OnLoadedShowIcons() {
		ShowIcons();
	}

	/// <summary>
	/// With a cache, tiles 1 and up are shown and tile 0 is left alone; the deferred fill instead
	/// fills every tile, including tile 0, and hides it.
	/// </summary>
	public void ShowIconsWhenLoaded() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			ShowIconsAfterFirst();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedPrepareIconsHidden;
		}
	}

	/// <summary>
	/// Fills and shows every tile in the same way as ShowIconsShuffled.
	/// </summary>
	void ShowIconsShuffledAlt() {
		if (this.resultitem.NetworkIds == null)
			this.resultitem.NetworkIds = new List<int>();
		System.Random random = new System.Random ();
		List<int> listRamdom = (from arg in Enumerable.Range(0, ZALDATO.ZALDATOData.lstIcon.Count)
			orderby random.Next()
			select arg).Take(this.icons.Length).ToList<int>();
		for (int i = 0; i < this.icons.Length; i++)
		{
			ZALDATO.GameItem gameItem = this.icons[i].GetComponent<ZALDATO.GameItem>();
			if (!StageValidator.IsNull(gameItem))
			{
				gameItem.id = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].id;
				gameItem.imageUrl = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].imageUrl;
				gameItem.uri = ZALDATO.ZALDATOData.lstIcon[listRamdom[i % ZALDATO.ZALDATOData.lstIcon.Count]].uri;
				this.icons[i].SetActive(true);
				this.resultitem.NetworkIds.Add(gameItem.id);
			}
		}
	}

	/// <summary>
	/// Both branches fill from tile 1 on and hide those tiles.
	/// </summary>
	public void ShowIconsOnCacheOrReloadAlt() {
		if (ZALDATO.ZALDATOData.HasImageCache()) {
			PrepareIconsAfterFirstHiddenAlt();
		} else {
			ZALDATO.ZALDATOInitAds.acFinishLoadIcon = OnLoadedPrepareAfterFirstC;
		}
	}

	/// <summary>
	/// Load handler for ShowIconsOnCacheOrReloadAlt; fills from tile 1 on and hides those tiles.
	/// </summary>
	void OnLoadedPrepareAfterFirstC() {
		PrepareIconsAfterFirstHiddenB();
	}
}
