using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Owns rounds and score. The first PlayerDeath event of a round ends it, and the other player, the
/// survivor, scores.
/// </summary>
public class GameManager : Singelton<GameManager>
{
    [Header("Settings")]
    [SerializeField]
    private GameObject playerPrefab;
    [SerializeField]
    private int playerAmount=2;
    [SerializeField]
    private float waitUntilNextRound=4f;
    [SerializeField]
    private TMP_Text player1ScoreText;
    [SerializeField]
    private TMP_Text player2ScoreText;
    private List<GameObject> players = new List<GameObject>();
    private int player1Score;
    private int player2Score;
    // Set once a round is ending, so a second death in that round ends nothing more.
    private bool roundEnding;
    // Start is called before the first frame update
    void Start()
    {
        StartRound();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void StartRound()
    {
        roundEnding = false;
        SpawnPlayers();
    }
    private void EndRound(Player.PlayerType playerId)
    {
        if (roundEnding) return;
        roundEnding = true;
        StartCoroutine(IEStartNextRound(playerId));
    }
    /// <summary>
    /// Slow motion at a fifth of normal speed. WaitForSeconds uses scaled time, so the 0.5s wait
    /// lasts about 2.5 real seconds.
    /// </summary>
    private IEnumerator CleanUpBoard()
    {
        Time.timeScale = .2f;
        yield return new WaitForSeconds(.5f);
        // The players list is never cleared, so it keeps entries for objects already destroyed.
        foreach (GameObject player in players)
        {
            Destroy(player);
        }
        Time.timeScale = 1;
        StartRound();
    }
    /// <summary>
    /// The survivor scores: Player1's death is a point for Player2, any other death one for Player1.
    /// </summary>
    private IEnumerator IEStartNextRound(Player.PlayerType playerId)
    {
        //Adding score
        yield return new WaitForSeconds(waitUntilNextRound);
        if (playerId == Player.PlayerType.Player1)
        {
            player2Score++;
        }
        else
        {
            player1Score++;
        }
        UpdateUiElements();
        StartCoroutine(CleanUpBoard());
    }
    private void UpdateUiElements()
    {
        player1ScoreText.text = player1Score.ToString();
        player2ScoreText.text= player2Score.ToString();
    }
    private void OnEnable()
    {
        Player.PlayerDeath += EndRound;
    }
    private void OnDisable()
    {
        Player.PlayerDeath -= EndRound;
    }
    private void SpawnPlayers()
    {
        for (int i = 0; i < playerAmount; i++)
        {
            // The list is fetched again on each loop pass, so every pass draws new random spawns
            // and only element i is used.
            List<Transform> possibleSpawns = Singelton<MapManager>.Instance.GetPossiblePlayerSpawns(playerAmount);
            GameObject newPlayer = Instantiate(playerPrefab, possibleSpawns[i].position,Quaternion.identity);
            players.Add(newPlayer);
            // Ids start at 1 so they match PlayerType values, where Player1 is 1.
            newPlayer.GetComponent<Player>().SetPlayerInfo(i+1);
        }
    }

  
}
