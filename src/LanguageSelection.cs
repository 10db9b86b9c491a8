using UnityEngine;

/// <summary>
/// Fills a UIPopupList with the known languages and hooks it up to the localization system.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Start ()
    {
        // The list is refilled only when localization is loaded. The change handler is hooked up
        // either way.
        mList = GetComponent<UIPopupList>();

        if (Localization.instance != null && Localization.knownLanguages != null)
        {
            mList.items.Clear();

            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);

            mList.value = Localization.language;
        }
        EventDelegate.Add(mList.onChange, OnChange);
    }

    void OnChange ()
    {
        // Reads the shared UIPopupList.current, which NGUI sets to the list that raised the
        // change.
        Localization.language = UIPopupList.current.value;
    }
}
