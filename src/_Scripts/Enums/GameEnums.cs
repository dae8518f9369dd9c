/// <summary>
/// Enumerations shared by the game's code. Several of them start with Null, which makes Null their
/// default value.
/// </summary>
public enum Quality { High, Low }

public enum LayoutScreen { Null, PickTeam, Home, Ranking, Game, End, Settings, Unlock }

public enum GameTagObject {
	Null, ControllersContainer, PlayerRoot, Player, PlayerTurn, MainCamera, Coin, Wall, Ground, PoolContainer, PoolObject,
	TurnCurveList, GlebasRoot, Special_Jump, Special_Magnet, Special_Magnet_Collider, Special_Slowdown, Special_2x,
	Special_Blocker, WallSlide, ClippingCamera, PickCoinEffect, FrontCollisionObject, Ball
}

public enum InputDirection { Null, Up, Down, Left, Right }

/// <summary>
/// After Null, the order matches GameScene.characterNames, so characterNames[i] is value i + 1.
/// </summary>
public enum Character { Null, Barrico, Badu, Neo, Ico, Babu, Zoio, Jijo, Balum }

/// <summary>
/// After Null, the order matches GameScene.teamNames, so team value n is teamNames[n - 1].
/// </summary>
public enum Team {
	Null, ABC, Amarelo, America, Asa_de_Arapiraca, Azul, Branco, Chapecoense, Corinthians, Coritiba, CRB,
	Figueirense, Flamengo, Parana, Paranaense, SportRecife, Verde, Vitoria
}

public enum CameraPosition { TeamSelection, PlayerSelection, Ranking, PlayingGame, PlayerDead }

public enum Soundtrack { Null, Menu, Game, End }

public enum GameAudioClip {
	Colisao, ColisaoLateral, Especial, Moeda, Pulo, PuloMola, Rasteira, Desloqueio, Chute, Score, Gol, SpecialJump, SpecialMagnet
}

public enum GameSpecial { Null, Escudo, SlowTime, DoubleCoin, DoubleJump, Magnet }

/// <summary>
/// GameScene parses chunk pieces by these exact names through Enum.Parse, so renaming one breaks
/// chunk building.
/// </summary>
public enum PoolType {
	Coin, ManWall, Ambulance, GolfCart, Barrier_SlideUnder, Barrier_JumpOver, Barrier_SlideJump, Container, ContainerRamp, Ball, Special
}

public enum Lane { Left, Middle, Right }

public enum LevelDirection { ForwardZ, ForwardX, NegativeZ, NegativeX }

public enum CollisionSide { Null, Left, Right }
