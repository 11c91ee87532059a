/*
 * Reports a more-info click, tagged with the given name, to AnalyticsManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoreInfoAnalytic : MonoBehaviour
{
    public void SendAnalytic(string name)
    {
        Singleton<AnalyticsManager>.Instance.SendClickMoreInfo(name);
    }
}
