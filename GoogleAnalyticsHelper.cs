/*
 * Sends analytics hits as a single image request whose query string carries page, screen, cookie
 * and optional event parameters. Settings has to run before logging, since the shared instance
 * keeps the account and domain and LogEvent drops hits while the domain is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class GoogleAnalyticsHelper
{
	string accountid=string.Empty;
	
	string domain=string.Empty;
	
	public GoogleAnalyticsHelper(){
	} 
	
	
	private static readonly GoogleAnalyticsHelper instance = new GoogleAnalyticsHelper();
	
	public static GoogleAnalyticsHelper Instance
	{
		get
		{
		   return instance;
		}
	}
	
	public void Settings(string accountid, string domain)
	{
		this.domain = domain;
		this.accountid = accountid;
	}
	
	public void LogPage(string page)
	{
		LogEvent(page, string.Empty, string.Empty, string.Empty, 0);
	}

    public void LogEvent(string page, string category, string action, string opt_label, int opt_value)
    {
		// An empty domain means Settings has not run yet, so the hit is dropped after a log line.
		if (domain.Length == 0) 
		{
			Debug.Log("GoogleAnalytics settings not set!");
			return;
		}
		
		long RndNum = UnityEngine.Random.Range(10000000, 99999999);
		long CookieNumber = UnityEngine.Random.Range(1000000000, 2000000000);
		long epochTime = GetEpochTime();

		string escapedEquals = "%3D";
		string escapedPipe = "%7C";
		
		// Cookie values are rebuilt on each call from fresh random numbers and the current epoch
		// time, so separate hits carry different visitor numbers.
		string utma = RndNum + "." + CookieNumber + "." + epochTime+ "." +  epochTime+ "." +  epochTime + ".2" + WWW.EscapeURL(";") + WWW.EscapeURL("+");
		
		string Source = "utmcsr" + escapedEquals + "(direct)" + escapedPipe + "utmccn" + escapedEquals + "(direct)" + escapedPipe + "utmcmd" + escapedEquals + "(none)"+ WWW.EscapeURL(";");
		string utmz = RndNum + "." + epochTime + ".2.2."+ Source;
		
		// An empty page name falls back to the currently loaded scene name.
		if (page.Length == 0) page = Application.loadedLevelName;
		
		Dictionary<string, string> locations = new Dictionary<string, string>();
		
		locations.Add("utmwv", "4.6.5");
		locations.Add("utmn", CookieNumber.ToString());
		locations.Add("utmhn", WWW.EscapeURL(domain));
		locations.Add("utmcs", "ISO-8859-1");
		locations.Add("utmsr", Screen.currentResolution.width + "x" + Screen.currentResolution.height);
		locations.Add("utmsc", "24-bit");
		locations.Add("utmul", "nl");
		locations.Add("utmje", "0");
		locations.Add("utmfl", "-");
		locations.Add("utmdt", WWW.EscapeURL(page));
		locations.Add("utmhid", CookieNumber.ToString());
		locations.Add("utmr", "-");
		
		locations.Add("utmp", WWW.EscapeURL(page));

		locations.Add("utmac", accountid);
		locations.Add("utmcc", "__utma" + escapedEquals + utma + "__utmz" + escapedEquals + utmz);
		
		// Event fields are added only when both category and action are non-empty, so LogPage hits
		// carry none; for category c, action a, label l and value 3 the string becomes
		// 5(c*a*l)(3).
		if (category.Length > 0 && action.Length > 0)
		{
			string utme = "5(" + category + "*" + action;
			if (opt_label.Length > 0)
			{
				utme += "*" + opt_label + ")(" + opt_value.ToString() + ")";
			}
			else
			{
				utme += ")";
			}
			locations.Add("utme", utme);
			
			locations.Add("utmt", "event");
		}
		
		ArrayList arrMatches = new ArrayList();
        foreach (KeyValuePair<string, string> kvp in locations)
        {
            arrMatches.Add(kvp.Key + "=" + kvp.Value);			
		}
		
		string url = "http://www.google-analytics.com/__utm.gif?" + string.Join("&", (string[])arrMatches.ToArray(typeof(string)));
		
		// Constructing WWW starts the request; its result is never read.
		new WWW(url);
    }
	
    private long GetEpochTime()
    {
        // Seconds from the epoch to local now, built from the whole days, hours, minutes and
        // seconds of the span, so fractions of a second are dropped.
        System.DateTime Then = System.DateTime.Now;
        System.DateTime Epoch = System.Convert.ToDateTime("1/1/1970 0:00:00 AM"); ;
        System.TimeSpan Span = Then.Subtract(Epoch);
        return (Span.Days * 24 + Span.Hours) * 60 * 60 + (Span.Minutes * 60) + Span.Seconds;
    }
}
