/// <summary>
/// Game and menu states, the ways a round ends, and the three piece kinds that MoveBox draws at
/// random.
/// </summary>
public enum StateGame
{
	inMenu,
	inGameTutorial,
	inGameIntro,
	inGameGamer,
	inGame,
	inGameEndLevel,
	inGameOver,
	isPause,
	isLock
}

public enum StateMenu
{
	inWindow,
	inBuy,
	inDailyBonus,
	inSettings,
	inShop,
	inShopFromGameOver
}

public enum TypeGameOver
{
	badTool,
	endOfTime,
	pressEsc
}

public enum BoxType
{
	red,
	blue,
	redPlus
}
