/*
 * A plain mover with no changes to MonsterMoveBase behaviour.
 */
using UnityEngine;

public class Monster_0 : MonsterMoveBase {

}
