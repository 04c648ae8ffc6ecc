/*
 * Component pairing a boss with the enemy manager.
 */
using UnityEngine;



public class BossManager : MonoBehaviour

{

	public EnemyBoss _boss;


	public EnemyManager _enemyManager;
}
