/*
 * Spinning coin. When a "Player"-tagged object collides with it, it plays a coin sound and adds
 * coinNominal to the score, doubled while isDoubleCoinsInGame is set. It then jumps by up to 2
 * units on X and Z.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Coin : MonoBehaviour
{
    public GameObject _coin;
    public int speed;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            SoundBar.Instance.PlayCoin();
            FindObjectOfType<Score>().UpdateScore( StaticVar.isDoubleCoinsInGame ? StaticVar.coinNominal*2 : StaticVar.coinNominal);
            transform.position += new Vector3(UnityEngine.Random.Range(-2f, 2f), 0, UnityEngine.Random.Range(-2f, 2f));
        }
    }
    private void Update()
    {
        transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
    }
}
