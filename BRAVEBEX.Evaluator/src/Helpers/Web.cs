/*
 * Provides the current HTTP session ID and UTF-8 URL encoding.
 */
using System;
using System.Web;

namespace BRAVEBEX.Evaluator.Helpers
{
	public class Web : EvaluatorHelperBase
	{
		public Web(ExpressionEvaluator pEvaluator) : base(pEvaluator)
		{
		}

		public string SessionID
		{
			get { return HttpContext.Current.Session.SessionID; }
		}

		public string UrlEncode(string pText)
		{
			// Spaces come out as %20 instead of +, so "a b" gives a%20b.
			return HttpUtility.UrlEncode(pText, System.Text.Encoding.UTF8).Replace("+", "%20");
		}
	}
}
