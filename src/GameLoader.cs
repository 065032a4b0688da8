/*
 * Static level helpers: the lobby, lobby shop and lobby game returns all just call Sdk.Tools.Exit,
 * and the start-UI, load, register and change-id calls do nothing. No code here assigns m_eLevel,
 * so getLevel returns LEVEL.NULL unless a subclass sets it.
 */
using System.Collections.Generic;

// 游戏级别加载器
public class GameLoader
{
    public delegate void GameLoaderFun();

    public enum LEVEL
    {
        NULL,
        START_UI,	//游戏Logo启动界面
        LOBBY,		//大厅界面
        GAME,		//游戏界面
    }

    protected static GameLoader.LEVEL m_eLevel;
    /// <summary>
    /// Created once in the static constructor; registerGameLoader does not add to it.
    /// </summary>
    protected static Dictionary<int, GameLoaderFun> m_mapAllLoaders;

	static GameLoader() 
	{
        m_mapAllLoaders = new Dictionary<int, GameLoaderFun>();
	}

    public static void returnToLobby()
    {
    	Sdk.Tools.Exit();
    }

    public static void returnToStartUI()
    {
    }

    public static void returnToLobbyShop()
    {
    	Sdk.Tools.Exit();
    }

	public static void returnToLobbyGame(int iGameId)
	{
		Sdk.Tools.Exit();
	}

    public static void loadGame(int iGameId)
    {
    }

	public static void registerGameLoader(int iGameId, GameLoaderFun loader)
	{
	}
	
	public static void changeGameId(int iGameId)
	{

	}
	
    public static LEVEL getLevel()
    {
        return m_eLevel;
    }
}
