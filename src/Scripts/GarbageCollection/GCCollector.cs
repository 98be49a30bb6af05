/*
 * Forces garbage collections, either now or from coroutines on this component: once after a delay,
 * or collectsCount times spaced period seconds apart. For example, counts 3 and 2 give collections
 * at 2, 4 and 6 seconds. The coroutines end if the GameObject is deactivated or destroyed.
 */
using System.Collections;
using UnityEngine;

public class GCCollector : MonoBehaviour
{
    public void Collect(float delay)
    {
        StartCoroutine(CollectWithDelay(delay));
    }

    private IEnumerator CollectWithDelay(float delay)
    {
        // WaitForSeconds uses scaled time, so a zero time scale holds the collection back.
        yield return new WaitForSeconds(delay);
        Collect();
    }

    public void CollectPeriodical(int collectsCount, float period)
    {
        StartCoroutine(CollectWithDelayPeriodical(collectsCount, period));
    }
    
    private IEnumerator CollectWithDelayPeriodical(int collectsCount, float period)
    {
        for (int i = 0; i < collectsCount; i++)
        {
            yield return new WaitForSeconds(period);
            Collect();
        }
    }

    public void Collect()
    {
        System.GC.Collect();
    }
}
