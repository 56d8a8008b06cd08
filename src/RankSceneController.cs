/*
 * Lists campaign leaderboard records as rows under the container, with one divider before the
 * first record whose Level exceeds 10. The active state of the loading object serves as a busy
 * flag between OnView, its callback and OnUnview.
 */
using UnityEngine;
using DG.Tweening;

public class RankSceneController : MonoBehaviour
{


    public GameObject loading;
    public Transform container;
    public RankItem rankItemPrefab;
    public GameObject borderItemPrefab;

    private bool alreadyInserteBorder = false;

    public void OnView()
    {
        lock(this)
        {
        // A pending request blocks repeat requests.
        if(loading.activeInHierarchy)
        {
            return;
        }
        loading.SetActive(true);

		LeaderboardManager.Instance.LoadScore(GameMode.Campaign, OnCampaignRankLoad);
        }
    }

    private void OnCampaignRankLoad(PlayerRecord[] boards)
    {
		lock(this)
		{
        if(boards == null)
        {
            // Hiding loading lets a later OnView retry, and the existing rows stay.
            loading.SetActive(false);
            return;
        }

		foreach (Transform item in container.transform)
		{
			Destroy(item.gameObject);
		}
		alreadyInserteBorder = false;
		for (int i = 0; i < boards.Length; i++)
		{
			var rank = boards[i];
			// With Levels 12, 8, 15, the divider goes before 12 only.
			if(rank.Level > 10 && !alreadyInserteBorder)
			{
				alreadyInserteBorder = true;
				var dividerItem = Instantiate(borderItemPrefab);
				dividerItem.transform.SetParent(container,false);
			}
			var item = Instantiate(rankItemPrefab);
			item.UpdateView(rank);
			item.transform.SetParent(container, false);
		}
        loading.SetActive(false);
    }
    }

    public void OnUnview()
    {
        // Clearing is skipped while a load is pending.
        if(!loading.activeInHierarchy)
        {
            foreach (Transform item in container.transform)
            {
                Destroy(item.gameObject);
            }
            alreadyInserteBorder = false;
        }
    }
}
