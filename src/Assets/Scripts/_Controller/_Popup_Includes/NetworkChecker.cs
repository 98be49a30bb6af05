using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

public class NetworkChecker : Singleton<NetworkChecker>
{
    private volatile bool m_isConnectedToInternet;
    public bool p_isConnectedToInternet {
        get {
            return m_isConnectedToInternet;
        }
    }

    private volatile float m_cooldownTime;

    // the page fetched to tell whether the network is up: a file of the game's server stand-in on this machine
    [SerializeField]
    private string m_urlToCheck = "http://127.0.0.1:38080/country.json";

    private void Update()
    {
        // Unscaled time keeps the countdown running while Time.timeScale is zero.
        m_cooldownTime -= Time.unscaledDeltaTime;
        if (m_cooldownTime < 0) {
            Debug.Log("Internet request, prev status: " + p_isConnectedToInternet);
            // Blocks further checks until the worker thread writes the real cooldown in its
            // finally block, so a new probe starts only after the previous one ends.
            m_cooldownTime = 9999999f;
            DetermineNetworkReachability();
        }
    }

    private void NetworkReachabilityWorker()
    {
        WebClient client = null;
        Stream stream = null;
        try {
            client = new WebClient();
            stream = client.OpenRead( m_urlToCheck);
            // Opening the stream is enough to count as online; the body is never read.
            m_isConnectedToInternet = true;
        }
        catch ( WebException ) {
            m_isConnectedToInternet = false;
        }
        finally {
            if ( client != null ) client.Dispose();
            if ( stream != null ) stream.Dispose();
            
            // long cooldown when connected, short cooldown when connection is lost
            m_cooldownTime = (p_isConnectedToInternet ? 2 * 60 : 45);
        }
    }

    private void DetermineNetworkReachability()
    {
        // OpenRead blocks, so it runs off the main thread; both fields it writes are volatile for
        // that reason.
        Thread t = new Thread(NetworkReachabilityWorker);
        t.Start();
    }
}
