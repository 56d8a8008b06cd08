/*
 * Finds which stage version numbers differ from the reference versions in PlayerProgress, for the
 * endless list or the campaign list. Each method walks its local array by index and collects every
 * value that differs from the reference at the same index. Once the local array runs past the end
 * of the reference, it appends all remaining values. Only the differing values are returned, not
 * their indices. Callers cannot tell which position changed.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class StageManager
{
    /// <summary>
    /// Compared index by index against PlayerProgress.CampaignVersions. While it is empty, every
    /// campaign method returns an empty array.
    /// </summary>
    public int[] campaign = new int[0];

    /// <summary>
    /// Compared index by index against PlayerProgress.EndlessVersions.
    /// </summary>
    public int[] endless = new int[0];

    /// <summary>
    /// Starts at index 1, so index 0 is never reported, even when the reference array is empty.
    /// </summary>
    public int[] GetEndlessChangesFromOneStepped()
    {
        int[] array = endless;
        int[] first = PlayerProgress.EndlessVersions;

        List<int> result = new List<int>();
        for (int i = 1; i < array.Length; i++)
        {
            // Past the reference's end there is nothing left to compare. The tail from i, with
            // count array.Length - i, goes to StageValidator.SliceArray and the loop stops.
            if (i >= first.Length)
            {
                result.AddRange(StageValidator.SliceArray(array, i, array.Length - i));
                break;
            }
            int f = first[i];
            int a = array[i];

            // Example with endless {3,5,7} and reference {3,4}. Index 0 matches and is skipped.
            // Index 1 adds 5. Index 2 is past the reference, so it adds the tail {7}. The result
            // is {5,7}.
            if (a == f) continue;
            result.Add(a);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Compares from index 0, so a change at the first position is included.
    /// </summary>
    public int[] GetEndlessChangesFromZeroPass()
    {
        int[] array = endless;
        int[] first = PlayerProgress.EndlessVersions;

        List<int> result = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            if (i >= first.Length)
            {
                result.AddRange(StageValidator.SliceArray(array, i, array.Length - i));
                break;
            }
            int f = first[i];
            int a = array[i];

            if (a == f) continue;
            result.Add(a);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Same walk from index 0 over endless as the method above.
    /// </summary>
    public int[] GetEndlessChangesFromZero()
    {
        int[] array = endless;
        int[] first = PlayerProgress.EndlessVersions;

        List<int> result = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            if (i >= first.Length)
            {
                result.AddRange(StageValidator.SliceArray(array, i, array.Length - i));
                break;
            }
            int f = first[i];
            int a = array[i];

            if (a == f) continue;
            result.Add(a);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Campaign counterpart from index 0. It uses CampaignVersions as the reference.
    /// </summary>
    public int[] GetCampaignChangesFromZero()
    {
        int[] array = campaign;
        int[] second = PlayerProgress.CampaignVersions;

        List<int> result = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            if (i >= second.Length)
            {
                result.AddRange(StageValidator.SliceArray(array, i, array.Length - i));
                break;
            }
            int s = second[i];
            int a = array[i];

            if (a == s) continue;
            result.Add(a);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Campaign walk from index 0 against CampaignVersions.
    /// </summary>
    public int[] GetCampaignChangesPass()
    {
        int[] array = campaign;
        int[] second = PlayerProgress.CampaignVersions;

        List<int> result = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            if (i >= second.Length)
            {
                result.AddRange(StageValidator.SliceArray(array, i, array.Length - i));
                break;
            }
            int s = second[i];
            int a = array[i];

            if (a == s) continue;
            result.Add(a);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Campaign walk from index 0 against CampaignVersions.
    /// </summary>
    public int[] GetCampaignChanges()
    {
        int[] array = campaign;
        int[] second = PlayerProgress.CampaignVersions;

        List<int> result = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            if (i >= second.Length)
            {
                result.AddRange(StageValidator.SliceArray(array, i, array.Length - i));
                break;
            }
            int s = second[i];
            int a = array[i];

            if (a == s) continue;
            result.Add(a);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Campaign walk that starts at index 1, so the first campaign entry is never returned.
    /// </summary>
    public int[] GetCampaignChangesFromOnePass()
    {
        int[] array = campaign;
        int[] second = PlayerProgress.CampaignVersions;

        List<int> result = new List<int>();
        for (int i = 1; i < array.Length; i++)
        {
            if (i >= second.Length)
            {
                result.AddRange(StageValidator.SliceArray(array, i, array.Length - i));
                break;
            }
            int s = second[i];
            int a = array[i];

            if (a == s) continue;
            result.Add(a);
        }

        return result.ToArray();
    }
}
