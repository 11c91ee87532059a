/*
 * Fills the project image and description from "DetailInfo" notifications, subscribed to in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailProjectViewScript : MonoBehaviour
{
    [SerializeField]
    Image imageProject;
    [SerializeField]
    Text description;

    private Notifier notifier;

    void Awake()
    {
        notifier = new Notifier();
        notifier.Subscribe("DetailInfo", HandleInfo);
    }

    void Update()
    {
     
    }

    void HandleInfo(params object[] args)
    {
        // args[0] is cast to Sprite and args[1] gives the text; a null sprite or unset image
        // leaves the view as it was.
        if (args[0] != null)
        {
            if (imageProject != null)
            {
                imageProject.sprite = (Sprite)args[0];
                description.text = args[1].ToString();
            }
        }
    }

}
