/*
 * Queries the YouTube Data API v3 and builds a list of vData from the results. YoutubeV3Call
 * resets state and starts VideoSearchV3, which requests the search URL and starts one GetVideoInfo
 * coroutine per returned item; each one fetches that video's duration and statistics and appends a
 * vData. A shared counter tracks finished detail requests. When the last one finishes, thumbs is
 * resized to match videos, a thumbnail download starts for each video, and generated is set.
 * loadintStr carries status text throughout. Separately, Start plays a fixed video full screen
 * through PlayVideo, which reloads scene 0 when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Search : MonoBehaviour {

    private string YourAPIKey = "YOUR_API_KEY";

    private YoutubeVideo youtube;
    public string searchString;
    public int maxresults;
    public bool useCategoryFilter;
    public string category;
    public Texture2D[] thumbs;
    /// <summary>
    /// Status text: "Loading..." while searching, an error or empty-result message, or empty once
    /// results are complete.
    /// </summary>
    private string loadintStr = string.Empty;

    public bool filterByDate = true;

    public List<vData> videos;
    /// <summary>
    /// Set true only after every detail request of the current search has been counted; thumbnails
    /// may still be downloading.
    /// </summary>
    private bool generated;

    public Texture2D fenvedorBg;
    /// <summary>
    /// Number of items in the search response, against which currentLoadCounter is compared.
    /// </summary>
    private int getDataCounter;
    private int currentLoadCounter;
    void Start () {
        videos = new List<vData>();
        thumbs = new Texture2D[maxresults];
        youtube = new YoutubeVideo();
        PlayVideoById("m4DvO4qB0D8");
	}

     public IEnumerator PlayVideo(string url) {
        // Handheld.PlayFullScreenMovie pauses the app while the movie plays, so the code after
        // this yield runs after playback.
        yield return  Handheld.PlayFullScreenMovie(url, Color.white, FullScreenMovieControlMode.Minimal, FullScreenMovieScalingMode.Fill);
        Debug.Log ("below this line will run when the video is finished");
        yield return new WaitForEndOfFrame();
        // Each frame wait lets the screen settle before the orientation is forced back to portrait
        // and the scene is reloaded.
        Screen.orientation = ScreenOrientation.Portrait;
        yield return new WaitForEndOfFrame();
        VideoFinished();
    }

    public void VideoFinished()
    {
        Debug.Log("Finished!");
        Application.LoadLevel(0);
    }

    public void YoutubeV3Call(string searchType)
    {
        // Resetting the list, counter and flag clears results from any earlier search before the
        // new requests start.
        generated = false;
        videos = new List<vData>();
        currentLoadCounter = 0;

        // The text is escaped as one query value, so '&' or '#' stays part of the search.
        string newSearch = Uri.EscapeDataString(searchString);
        // The four URLs differ only in adding order=date when filterByDate is set and a category
        // parameter when useCategoryFilter is set.
        if (filterByDate)
        {
            if (useCategoryFilter)
            {
                StartCoroutine(VideoSearchV3("https://www.googleapis.com/youtube/v3/search?q=" + newSearch + "&key=" + YourAPIKey + "&part=snippet,id&order=date&type=video&category=" + category + "&maxResults=" + maxresults + ""));
            }
            else
            {
                StartCoroutine(VideoSearchV3("https://www.googleapis.com/youtube/v3/search?q=" + newSearch + "&key=" + YourAPIKey + "&part=snippet,id&order=date&type=video&maxResults=" + maxresults + ""));
            }
        }
        else
        {
            if (useCategoryFilter)
            {
                StartCoroutine(VideoSearchV3("https://www.googleapis.com/youtube/v3/search?q=" + newSearch + "&key=" + YourAPIKey + "&part=snippet,id&type=video&category=" + category + "&maxResults=" + maxresults + ""));
            } else
            {
                StartCoroutine(VideoSearchV3("https://www.googleapis.com/youtube/v3/search?q=" + newSearch + "&key=" + YourAPIKey + "&part=snippet,id&type=video&maxResults=" + maxresults + ""));
            }
        }
    }

    IEnumerator VideoSearchV3(string url)
    {
        WWW call = new WWW(url);
        loadintStr = "Loading...";

        yield return call;

        // An empty response is treated as failure and no item is processed.
        if(call.text == string.Empty || call.text == null)
        {
            loadintStr = "ERROR>>>";
            yield break;
        }

        SimpleJSON.JSONNode youtubeReturn = SimpleJSON.JSON.Parse(call.text);
        youtubeReturn = youtubeReturn["items"];
        Debug.Log(call.text);
        getDataCounter = youtubeReturn.Count;
        // With zero items no GetVideoInfo runs, so generated stays false and the message stays
        // "nothing found".
        if(getDataCounter <= 0)
        {
            loadintStr = "nothing found";
        }
        // The detail requests run concurrently, so videos fills in the order they finish, not in
        // search order.
        for (int i = 0 ; i < youtubeReturn.Count; i++)
        {
            StartCoroutine(GetVideoInfo(youtubeReturn[i]["id"]["videoId"], youtubeReturn[i]["snippet"]["thumbnails"]["default"]["url"], youtubeReturn[i]["snippet"]["title"], youtubeReturn[i]["snippet"]["description"]));
        }
    }

    IEnumerator GetVideoInfo(string videoId, string videoThumb, string videoTitle, string videoDescription)
    {
        WWW detailsCall =
            new WWW("https://www.googleapis.com/youtube/v3/videos?key=" + YourAPIKey + "&part=contentDetails,statistics&id=" +
                    videoId);
        yield return detailsCall;

        SimpleJSON.JSONNode youtubeNewReturn = detailsCall.text == string.Empty ? null : SimpleJSON.JSON.Parse(detailsCall.text);
        // A failed request, or one with no item, adds no video but is still counted below.
        if (youtubeNewReturn != null && youtubeNewReturn["items"].Count > 0)
        {
            // The first item is serialized and parsed again into a separate node before its fields
            // are read.
            SimpleJSON.JSONNode data = SimpleJSON.JSON.Parse(youtubeNewReturn["items"][0].ToString());

            string duration = data["contentDetails"]["duration"];
            // Strips the ISO 8601 prefix, so "PT4M13S" is stored as "4M13S".
            duration = duration.Replace("PT", string.Empty);

            string views = data["statistics"]["viewCount"];
            string likes = data["statistics"]["likeCount"];
            string dislikes = data["statistics"]["dislikeCount"];
            string favorites = data["statistics"]["favoriteCount"];
            string comments = data["statistics"]["commentCount"];
            
            videos.Add(new vData(videoTitle, duration, videoThumb, videoId, videoDescription, views, likes, dislikes, favorites, comments));
        }

        // The counter advances for every finished request, including ones that added nothing, so
        // the completion check can still be reached.
        currentLoadCounter++;
        if (currentLoadCounter >= getDataCounter)
        {
            // Indexes into thumbs match indexes into videos, because each download is given its
            // video's position.
            thumbs = new Texture2D[videos.Count];
            for(int x = 0; x < videos.Count ; x++)
            {
                StartCoroutine(DownloadThumbs(videos[x].thumbnail, x));
            }
            loadintStr = string.Empty;
            generated = true;
        }
    }

    public IEnumerator DownloadThumbs(string url, int idx)
    {
        WWW www = new WWW(url);

        yield return www;
        // The 100 by 100 texture is a placeholder; LoadImageIntoTexture replaces its contents and
        // size with the downloaded image.
        thumbs[idx] = new Texture2D(100, 100);
        www.LoadImageIntoTexture(thumbs[idx]);
    }

    public void PlayVideoById(string id)
    {
        // The string RequestVideo returns for the id and 360 is the location passed to the full
        // screen player.
        StartCoroutine(PlayVideo(youtube.RequestVideo(id, 360)));
    }
}

[Serializable]
public class vData
{
    public string title;
    public string duration;
    public string videoId;
    public string description;

    public string thumbnail;
    public string views;
    public string likes;
    public string dislikes;
    public string favorites;
    public string comments;

    /// <summary>
    /// This constructor leaves thumbnail and all statistics null.
    /// </summary>
    public vData(string _title, string _duration, string _videoId, string _description)
    {
        this.title = _title;
        this.duration = _duration;
        this.videoId = _videoId;
        this.description = _description;
    }

    /// <summary>
    /// Statistics are kept as the strings read from the response, not converted to numbers.
    /// </summary>
    public vData(string _title, string _duration, string _thumb, string _videoId, string _description, string _views, string _likes, string _dislikes, string _favorites, string _comments)
    {
        this.title = _title;
        this.duration = _duration;
        this.videoId = _videoId;
        this.description = _description;
        this.views = _views;
        this.likes = _likes;
        this.dislikes = _dislikes;
        this.favorites = _favorites;
        this.comments = _comments;
        this.thumbnail = _thumb;
    }
}
