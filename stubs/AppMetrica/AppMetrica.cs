// Stands in for the Yandex AppMetrica Unity plugin (analytics).
// A plain stand-in, not the real SDK: events are written to the log instead of being sent.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public interface IYandexAppMetrica
{
    void ReportEvent(string message, IDictionary<string, object> parameters);
}

public static class AppMetrica
{
    public static IYandexAppMetrica Instance { get; } = new LogClient();

    sealed class LogClient : IYandexAppMetrica
    {
        public void ReportEvent(string message, IDictionary<string, object> parameters)
        {
            Debug.Log("AppMetrica event " + message + " " + JsonConvert.SerializeObject(parameters));
        }
    }
}
