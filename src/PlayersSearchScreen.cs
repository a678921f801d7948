using System.Collections;
using SimpleLocalization.Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Searches the opponents of an online match (data: PlayersSearchConfig) through the GPGS room in
/// rounds of App.TimeToNextSearch seconds. When App.NextSearchCount rounds found nobody, the free
/// places get bots; then the location loads.
/// </summary>
public class PlayersSearchScreen : MyScreen
{
    [SerializeField] private Text _title;
    [SerializeField] private Text _status;

    private PlayersSearchConfig _config;
    private Coroutine _search;

    public override float Show(object data)
    {
        _config = (PlayersSearchConfig)data;
        _title.text = _config.Title;
        VGUtilites.SetActive(Menu.Instance.LoadingPanel, true);

        // The screen must be active before it can run the search.
        float time = base.Show(data);
        _search = StartCoroutine(Search());
        return time;
    }

    public override float Hide()
    {
        if (_search != null)
        {
            StopCoroutine(_search);
            _search = null;
            GPGS.LeaveRoom();
        }

        VGUtilites.SetActive(Menu.Instance.LoadingPanel, false);
        return base.Hide();
    }

    private IEnumerator Search()
    {
        for (int round = 1; round <= App.NextSearchCount; round++)
        {
            _status.text = Sl.GetValue("SearchRound").ToFormat(round, App.NextSearchCount);
            GPGS.CreateRoom(_config.Opponents);

            float endTime = Time.time + App.TimeToNextSearch;
            while (Time.time < endTime && !GPGS.IsRoomConnected)
            {
                yield return null;
            }

            if (GPGS.IsRoomConnected)
            {
                break;
            }

            GPGS.LeaveRoom();
        }

        // A connected room is full (it waits for exactly config.Opponents players) and its players
        // are left to Game's Init messages; otherwise every free place gets a bot.
        int bots = GPGS.IsRoomConnected ? 0 : (int)_config.Opponents;
        int levelRange = (int)_config.LevelRange;

        App.NetPlayers.Clear();
        for (int i = 0; i < bots; i++)
        {
            App.NetPlayers.Add(NetPlayer.CreateBot(PlayerData.Cached.Level + VGRandom.Range(-levelRange, levelRange)));
        }

        App.IsOnline = true;
        App.IsRatingMatch = _config.OnlineType == OnlineType.Rating;

        _search = null;
        VGUtilites.SetActive(Menu.Instance.LoadingPanel, false);
        SceneLoader.LoadScene("Location " + PlayerData.Cached.Location);
    }
}
