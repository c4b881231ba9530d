/*
 * Debug menu page that records every Unity log message as a "[type] message" line, from OnCreate
 * until destruction, and draws those lines as stacked 22-pixel labels.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	public class ConsoleDebugMenu : DebugMenuComponent
	{
		private List<string> logs;
		
		public override void OnCreate()
		{
			this.logs = new List<string>();
			Application.logMessageReceived += this.Application_logMessageReceived;
		}

		private void OnDestroy()
		{
			Application.logMessageReceived -= this.Application_logMessageReceived;
		}

		private void Application_logMessageReceived(string condition, string stackTrace, LogType type) {
			// Only the type and message are kept; the stack trace is discarded.
			var log = "[" + type + "] ";
			log += condition;
			this.logs.Add(log);
		}
		
		public override void Draw(Rect context)
		{
			var lineContext = context;
			lineContext.height = 22f;
			var logHeight = this.logs.Count * lineContext.height;

			// The oldest lines are dropped until the rest fit. For example, a 220-pixel area holds
			// 10 lines, so an eleventh log (242 pixels) removes the first.
			while (logHeight > context.height)
			{
				this.logs.RemoveAt(0);
				logHeight = this.logs.Count * lineContext.height;
			}
			
			for (var i = 0; i < this.logs.Count; ++i)
			{
				GUI.Label(lineContext, this.logs[i]);
				lineContext.y += lineContext.height;
			}
		}
	}
}
