/*
 * Starts a match by destroying any existing world view, instantiating a fresh one from the prefab
 * and passing it the menu data.
 */
using UnityEngine;

public class Bootstrap : MonoBehaviour
{
    public GameWorldView GameWorldViewPrefab;

    public static Bootstrap BootstrapStatic
    {
        get;
        private set;
    }

    public void Start()
    {
        // BootstrapStatic stays null until this Start has run.
        BootstrapStatic = this;
    }

    private void InitGame()
    {
        if (GameWorldView.GameWorldStatic != null)
        {
            GameObject.Destroy(GameWorldView.GameWorldStatic.gameObject);
        }

        GameWorldView.GameWorldStatic = (GameWorldView)Instantiate(GameWorldViewPrefab);
    }

    internal void StartGame(MenuData data)
    {
        InitGame();
        GameWorldView.GameWorldStatic.StartGame(data);

    }
}
