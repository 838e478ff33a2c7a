/*
 * Holds one enemy's health and lowers it as its parts report hits. At zero or below it deactivates
 * the enemy, passes Index to GameManager and disables MoveEnemy. Each enable, including the first,
 * sets health to 200, overriding the field's 100, and resets every part in _allParts.
 */
using UnityEngine;
using System;

public class EnemyManager : MonoBehaviour
{
    public int Index;
    public Vector2 StartPosition;
    public ResetPositionAndRotation[] _allParts;
    public MoveEnemy _moveEnemyComponent;

    private GameManager gm;

    public int PlayerHealth = 100;

    // Use this for initialization
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    //Decrement Health
    public void DecrementHealthEnemies(int _crush)
    {
        PlayerHealth = PlayerHealth - _crush;

        if (PlayerHealth <= 0)
        {
            gameObject.SetActive(false);
            gm.RemoveConcreteEnemies(Index);
            _moveEnemyComponent.enabled = false;
        }
    }

    //Set Default Sprite
    void OnEnable()
    {
        PlayerHealth = 200;
        for (int i = 0; i < _allParts.Length; i++)
        {
            _allParts[i].ResetPart();
        }
    }

    public void ResetPositionEnemy()
    {

    }
}
