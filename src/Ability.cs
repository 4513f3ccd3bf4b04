/*
 * Declares two enums, one with nine abilities and one with three allowed walking directions.
 */
using UnityEngine;

public enum Ability {
	Walker,
	Blocker,
	Bridge,
	Rush,
	Explode,
	Jump,
	Bomb,
	Nuke,
	Speed,
};

public enum AllowedWalkDirection {
	Left,
	Right,
	Both,
};
