/// <summary>
/// The game data server's reply to a request for a JSON file.
/// </summary>
public class DataServerRequest
{
    private bool m_DidError;
    private string m_Data;

    public DataServerRequest(bool didError, string data)
    {
        m_DidError = didError;
        // An empty reply carries no data.
        m_Data = string.IsNullOrEmpty(data) ? null : data;
    }

    public bool DidError
    {
        get { return m_DidError; }
    }

    public string Data
    {
        get { return m_Data; }
    }
}
