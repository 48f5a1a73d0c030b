/*
 * Converts a JSON verify response into a User. It reads the object at info.atts, and for each
 * attribute finds the User property whose name matches when case and underscores are ignored,
 * converts the text to that property's type and assigns it by reflection. An attribute named
 * cookie that matches no property goes to the session cookie setter, and other unmatched
 * attributes are ignored. After all attributes are applied, an EntitlementHelper is built over the
 * user. Empty input throws ArgumentNullException; any failure while parsing or assigning is
 * rethrown as an ApplicationException that carries the original.
 */
using System;
using System.Reflection;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.BootStrap;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GaldaLor.Synergy.Common.Utility
{
	public static class AnodeJsonParseHelper
	{
		public static User ConvertVerifyResponseIntoSynergyUser( string json )
		{
			User synergyUser = new User();
			
			if ( string.IsNullOrEmpty ( json ) )
			{
				throw new ArgumentNullException ( "Must provide a JSON object to parse. Object provided was null." );
			}

			try
			{
				// The cast needs a JSON object at the top level; an array or a bare value throws
				// and is wrapped below.
				JObject parsedJson = (JObject) JsonConvert.DeserializeObject ( json );
				PopulateUserFromParsedJson ( ref synergyUser , parsedJson );
			}
			catch ( Exception ex )
			{
				throw new ApplicationException ( string.Format ( "Unable to parse the information data for user. {0}" , ex.Message ) , ex );
			}

			return synergyUser;
		}
		
		private static void PopulateUserFromParsedJson( ref User userObject , JObject parsedJson )
		{
			// A missing info or atts key yields null, which fails on the next lookup and is
			// reported by the caller as a parse error.
			HandleUserInfo ( ref userObject , (JObject) parsedJson[ "info" ] );
		}

		private static void HandleUserInfo( ref User userObject , JObject userInfo )
		{
			HandleUserInfoAtts ( ref userObject , (JObject) userInfo[ "atts"  ] );
		}

		private static void HandleUserInfoAtts( ref User userObject , JObject userInfoAtts )
		{
			IEnumerable<JProperty> properties = userInfoAtts.Properties();
			foreach ( JProperty property in properties )
			{
				// Just get and call converter and setter for all known values
				
				Tuple<string , Type> matcher = MatchJsonPropertyToObjectNameAndType<User> ( property.Name );
				// Matching is tried first, so if User has a property named Cookie the branch below
				// is not reached.
				if ( matcher != null )
				{
					object value = SafelyConvertJsonToStrongType( GetJsonPropertyValue ( property.Value ).ToString () , matcher.Item2 );
					SetObjectPropertyValue<User> ( ref userObject , matcher.Item1 , value );
				}
				
				// Cookie was not exactly a user parameter. As a result, we needed to split it up manually.
				
				else if ( property.Name.ToLower().Equals ( "cookie" ) )
				{
					object value = SafelyConvertJsonToStrongType ( GetJsonPropertyValue ( property.Value ).ToString () , typeof( string ) );
					SetSessionCookieFromJson ( ref userObject , value.ToString() );
				}
			}

			// Entitlement helper is responsible for parsing entitlements from key/value set in username
			new EntitlementHelper ( userObject );
		}
		
		// Database cookie is a value that indicates that the connection was successful 
		// and gives details about currently logged in user.
		
		private static void SetSessionCookieFromJson ( ref User userObject , string sessionCookieValue )
		{
			userObject.SetSessionCookieFromString ( sessionCookieValue );
		}
		
		private static Tuple<string , Type> MatchJsonPropertyToObjectNameAndType<T> ( string jsonPropertyToMatch )
		{
			// GetProperties returns only public properties, and the first match in its order wins;
			// "first_name" and "FIRSTNAME" both match FirstName.
			PropertyInfo[] allObjectProperties = typeof ( T ).GetProperties ();
			foreach ( PropertyInfo targetProperty in allObjectProperties )
			{
				string jsonPropertyForMatching = jsonPropertyToMatch.ToLowerInvariant().Replace ( "_" , string.Empty );
				string objectPropertyForMatching = targetProperty.Name.ToLowerInvariant().Replace ( "_" , string.Empty );

				if ( objectPropertyForMatching.Equals ( jsonPropertyForMatching ) )
				{
					return new Tuple<string , Type> ( targetProperty.Name , targetProperty.PropertyType );
				}
			}
		
			// Allowed to not match if property does not exist

			return null;
		}
		
		private static object GetJsonPropertyValue ( object property )
		{
			if ( property == null )
			{
				return null;
			}

			JToken token = (JToken) property;
			// For a JSON scalar this is the underlying value, which the caller turns into text
			// before converting it.
			return token.Value<object>();
		}
		
		private static void SetObjectPropertyValue<T> ( ref T objectToSet , string propertyName , object value )
		{
			// Throws if the name is not a property of the runtime type, or if the value's type
			// does not fit.
			objectToSet.GetType ().GetProperty ( propertyName ).SetValue ( objectToSet , value , null );
		}
		
		private static object SafelyConvertJsonToStrongType ( string json , Type objectType )
		{
			object valueToConvert = null;
			
			// Booleans are read as English words: "yes" in any case is true, while "no", "true"
			// and empty text are false.
			if ( objectType == typeof ( Boolean ) )
			{
				valueToConvert = EnglishToBool ( json );
			}
			else if ( objectType == typeof ( User.UserType ) )
			{
				valueToConvert = Util.StringToEnum<User.UserType> ( json );
			}
			else
			{
				valueToConvert = json;
			}

			// Values other than bool and UserType arrive as strings, so ChangeType parses them;
			// "42" becomes 42 for an int property, and text that does not parse throws.
			return Convert.ChangeType ( valueToConvert , objectType );
		}
		
		private static bool EnglishToBool ( string stringBool )
		{
			if ( ! string.IsNullOrEmpty ( stringBool ) && stringBool.ToLower ().Equals ( "yes" ) )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds text such as "Verify response from user provider was malformed. It was missing
		/// the required property info."
		/// </summary>
		private static string ComposeMissingPropertyMessage ( string responseType , string expectedProperty )
		{
			return string.Format ( "{0} response from user provider was malformed. It was missing the required property {1}." , responseType , expectedProperty );
		}
	}
}
