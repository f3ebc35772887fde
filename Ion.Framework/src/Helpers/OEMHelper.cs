/*
 * Loads an optional oem.xml branding file once, into a singleton created on first use, and answers
 * branding questions from it. Initialize picks the file: an oem folder under the product directory
 * wins if it exists; otherwise the code looks in the app directory's oem folder, adding vendor and
 * board subfolders for some OEM ids. Every getter takes the shared lock and reads one element
 * under the root "oem" element. When the file or element is missing, a getter falls back to a
 * built-in web path or theme picked by the board's OEM id, or returns null. Web paths are rooted
 * at "/" plus Constants.OemDir, while app images are file system paths.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace Ion.Framework.Helpers
{
	/// <summary>
	/// IOEMHelper is the interface for getting OEM information.
	/// </summary>
	public interface IOEMHelper
	{
		/// <summary>
		/// Is OEM overrided in oem.xml file.
		/// </summary>
		bool IsOEMOverrided { get; }

		/// <summary>
		/// OEM name
		/// </summary>
		string OEMName { get; }

		/// <summary>
		/// OEM product name
		/// </summary>
		string OEMProductName { get; }

		/// <summary>
		/// OEM web page.
		/// </summary>
		string OEMWebPage { get; }

		/// <summary>
		/// Web logo 1.
		/// </summary>
		string WebLogo1 { get; }

		/// <summary>
		/// Web logo 2.
		/// </summary>
		string WebLogo2 { get; }

		/// <summary>
		/// Tab Icon PNG
		/// </summary>
		string TabIconPng { get; }

		/// <summary>
		/// Tab Icon ICO
		/// </summary>
		string TabIconIco { get; }

		/// <summary>
		/// Web header bar color code.
		/// </summary>
		string WebHeaderBarColor { get; }

		/// <summary>
		/// Web theme name.
		/// </summary>
		string WebTheme { get; }

		/// <summary>
		/// App logo image.
		/// </summary>
		string AppLogo { get; }

		/// <summary>
		/// App icon image.
		/// </summary>
		string AppIcon { get; }
	}

	/// <summary>
	/// OEMHelper gets the OEM information from oem.xml file.
	/// </summary>
	public class OEMHelper : IOEMHelper
	{
		/// <summary>
		/// The private constructor forces callers through GetInstance, which is the only place
		/// Initialize runs.
		/// </summary>
		private OEMHelper() { }
		/// <summary>
		/// Created on first call of GetInstance and kept for the life of the process.
		/// </summary>
		private static OEMHelper s_Singleton = null;
		/// <summary>
		/// One lock guards both creating the singleton and every getter's reads of m_OemXmlDoc.
		/// </summary>
		private static readonly Object s_LockObject = new Object();

		/// <summary>
		/// Stays null when no oem.xml was found; only Initialize assigns it.
		/// </summary>
		XDocument m_OemXmlDoc;

		/// <summary>
		/// Gets OEM helper object instance.
		/// </summary>
		/// <returns></returns>
		public static IOEMHelper GetInstance()
		{
			// Holding the lock across the null check and Initialize stops two first callers from
			// each building and loading an instance.
			lock ( s_LockObject )
			{
				if ( s_Singleton == null )
				{
					s_Singleton = new OEMHelper();
					s_Singleton.Initialize();
				}
			}
			return s_Singleton;
		}

		/// <summary>
		/// Indicator to determine if the data information
		/// is loaded from the OEM file
		/// </summary>
		public bool IsOEMOverrided
		{
			get 
			{
				lock ( s_LockObject )
				{
					// True only means a file was loaded; it says nothing about which elements the
					// file contains.
					if ( m_OemXmlDoc != null )
					{
						return true;
					}

					return false;
				}
			}
		}

		/// <summary>
		/// Get the OEM's company name.
		/// Returns null when not loaded from the XML file.
		/// </summary>
		public string OEMName
		{
			get
			{
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						// The chained Element call needs a root element named "oem"; Element
						// returns null for any other root, and the second call would then fail.
						// The same holds for every getter below.
						XElement oemElement = m_OemXmlDoc.Element( "oem" ).Element( "system" );
						if ( oemElement != null &&
							oemElement.Element( "oem.name" ) != null )
						{
							// An element that is present but empty returns an empty string, not
							// null; this getter does not check IsNullOrEmpty, unlike the image
							// getters.
							return oemElement.Element( "oem.name" ).Value;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the OEM's product name.
		/// </summary>
		public string OEMProductName
		{
			get
			{
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						// Reads system/product.name, the same section that OEMName uses.
						XElement productElement = m_OemXmlDoc.Element( "oem" ).Element( "system" );
						if ( productElement != null &&
							productElement.Element( "product.name" ) != null )
						{
							return productElement.Element( "product.name" ).Value;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the OEM web page URL.
		/// </summary>
		public string OEMWebPage
		{
			get
			{
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						// oem.web sits directly under the root, not inside the system or web
						// section.
						XElement oemWebElement = m_OemXmlDoc.Element( "oem" ).Element( "oem.web" );
						if ( oemWebElement != null )
						{
							return oemWebElement.Value;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the Web logo image path.
		/// </summary>
		public string WebLogo1
		{
			get
			{
				string url = null;
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						XElement webElement = m_OemXmlDoc.Element( "oem" ).Element( "web" );
						if ( webElement != null &&
							webElement.Element( "logo1" ) != null &&
							!string.IsNullOrEmpty( webElement.Element( "logo1" ).Value ) )
						{
							// For example, <logo1>top.png</logo1> gives "/" + Constants.OemDir +
							// "/top.png". An empty logo1 is treated like a missing one and falls
							// through to the board default.
							url = "/" + Constants.OemDir + "/" + webElement.Element( "logo1" ).Value;
						}
					}
					if ( url == null )
					{
						// The board lookup runs only when the XML gave no usable value. The
						// default case covers every unlisted id, so this getter never returns
						// null.
						switch ( BoardInfoWrapper.GetOemId() )
						{
							case BoardInfoOemId.BOARDINFO_OEMID_PELVERO:
								 url = "/webimages/logoPelveRo.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_XTS_CORP:
								url = "/webimages/logoXTS.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_SOLRONIX:
								url = "/webimages/logoSOLRONIX.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_DIGITAL_ELECTRIC:
								url = "/webimages/logoVIS.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_PELRERIA:
								url = "/webimages/logoPelreria.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_RENTETOR:
								url = "/webimages/logoAware.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_VALROLOR:
							// Both of these ids share one logo.
							case BoardInfoOemId.BOARDINFO_OEMID_VALROLOR_NORTHBROOK:
								url = "/webimages/valrolor-logo.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_CALVONIX:
								url = "/webimages/calvonix.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_FENLANIA:
								url = "/webimages/fenlania.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_VALNOLIA:
								url = "/webimages/ValnoLia.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_TORTEREX:
								url = "/webimages/torterex.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_BRATETRA:
								url = "/webimages/logoBratetra.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_ISG:
								url = "/webimages/isg.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_ALTEVIO:
								url = "/webimages/logoAltevio.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_TELRIREX:
								url = "/webimages/logoTelrirex.png";
								break;
							default:
								url = "/webimages/ALTETIX_Logo.png";
								break;
						}
					}
				}
				return url;
			}
		}

		/// <summary>
		/// Gets the Web logo 2 image path.
		/// </summary>
		public string WebLogo2
		{
			get
			{
				string url = null;
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						XElement webElement = m_OemXmlDoc.Element( "oem" ).Element( "web" );
						if ( webElement != null &&
							webElement.Element( "logo2" ) != null &&
							!string.IsNullOrEmpty( webElement.Element( "logo2" ).Value ) )
						{
							// Same path rule as WebLogo1, reading logo2 instead.
							url = "/" + Constants.OemDir + "/" + webElement.Element( "logo2" ).Value;
						}
					}
					if ( url == null )
					{
						BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();
						switch ( oemId )
						{
							case BoardInfoOemId.BOARDINFO_OEMID_RENTETOR:
								url = "/webimages/TVElogo.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_ALTETIX:
								url = "/webimages/logodots.png";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_VALROLOR:
							case BoardInfoOemId.BOARDINFO_OEMID_VALROLOR_NORTHBROOK:
								url = "/webimages/exo-logo.png";
								break;
							default:
								// Unlisted ids get an empty string rather than null, so callers
								// always receive a string.
								url = string.Empty;
								break;
						}
					}
				}
				return url;
			}
		}

		/// <summary>
		/// Gets the png icon image path.
		/// </summary>
		public string TabIconPng
		{
			get
			{
				string url = null;
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						XElement webElement = m_OemXmlDoc.Element( "oem" ).Element( "web" );
						if ( webElement != null &&
							webElement.Element( "tabiconpng" ) != null &&
							!string.IsNullOrEmpty( webElement.Element( "tabiconpng" ).Value ) )
						{
							// A non-empty tabiconpng value becomes a path under the OEM web
							// folder; otherwise the site-root favicon is used.
							url = "/" + Constants.OemDir + "/" + webElement.Element( "tabiconpng" ).Value;
						}
					}
					if ( url == null )
					{
						url = "/favicon.png";
					}
				}
				return url;
			}
		}

		/// <summary>
		/// Gets the OEM icon image path.
		/// </summary>
		public string TabIconIco
		{
			get
			{
				string url = null;
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						XElement webElement = m_OemXmlDoc.Element( "oem" ).Element( "web" );
						if ( webElement != null &&
							webElement.Element( "tabiconico" ) != null &&
							!string.IsNullOrEmpty( webElement.Element( "tabiconico" ).Value ) )
						{
							// Same rule as TabIconPng, reading tabiconico and falling back to the
							// .ico favicon.
							url = "/" + Constants.OemDir + "/" + webElement.Element( "tabiconico" ).Value;
						}
					}
					if ( url == null )
					{
						url = "/favicon.ico";
					}
				}
				return url;
			}
		}

		/// <summary>
		/// Gets the Web header bar color code.
		/// </summary>
		public string WebHeaderBarColor
		{ 
			get
			{
				string barcolor = null;
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						XElement webElement = m_OemXmlDoc.Element( "oem" ).Element( "web" );
						if ( webElement != null &&
							webElement.Element( "headerbar.color" ) != null )
						{
							// There is no built-in fallback here: a missing element gives null,
							// and an empty element gives an empty string.
							barcolor = webElement.Element( "headerbar.color" ).Value;
						}
					}
				}
				return barcolor;
			}
		}

		/// <summary>
		/// Gets the Web theme name.
		/// </summary>
		public string WebTheme
		{ 
			get
			{
				string theme = null;
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						XElement webElement = m_OemXmlDoc.Element( "oem" ).Element( "web" );
						if ( webElement != null &&
							webElement.Element( "theme" ) != null &&
							!string.IsNullOrEmpty( webElement.Element( "theme" ).Value ) )
						{
							// An empty theme element is skipped, so the board-based choice below
							// still applies.
							theme = webElement.Element( "theme" ).Value;
						}
					}
					// This getter never returns null. An unknown OEM id gets the "altetix" theme.
					if ( theme == null )
					{
						BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();
						switch ( oemId )
						{
							case BoardInfoOemId.BOARDINFO_OEMID_RENTETOR:
								theme = "rentetor";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_VALROLOR:
							case BoardInfoOemId.BOARDINFO_OEMID_VALROLOR_NORTHBROOK:
								theme = "valrolor";
								break;
							case BoardInfoOemId.BOARDINFO_OEMID_BRATETRA:
								theme = "bratetra";
								break;
							default:
								theme = "altetix";
								break;
						}
					}
				}
				return theme;
			}
		}

		/// <summary>
		/// Gets the App logo image path.
		/// </summary>
		public string AppLogo
		{
			get
			{
				string url = null;
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						XElement appElement = m_OemXmlDoc.Element( "oem" ).Element( "app" );
						if ( appElement != null &&
							appElement.Element( "applogo" ) != null &&
							!string.IsNullOrEmpty( appElement.Element( "applogo" ).Value ) )
						{
							// For example, an app directory of C:\app and
							// <applogo>logo.png</applogo> give C:\app\oem\logo.png. The folder
							// always comes from the app directory, even when Initialize loaded
							// oem.xml from the product directory. With no value the result is
							// null, with no fallback.
							url = Path.Combine( EnvironmentInfo.GetIonAppDirectory().FullName, "oem" ) + "\\" + appElement.Element( "applogo" ).Value;
						}
					}
				}
				return url;
			}
		}

		/// <summary>
		/// Gets the App icon image path.
		/// </summary>
		public string AppIcon
		{
			get
			{
				string url = null;
				lock ( s_LockObject )
				{
					if ( m_OemXmlDoc != null )
					{
						XElement appElement = m_OemXmlDoc.Element( "oem" ).Element( "app" );
						if ( appElement != null &&
							appElement.Element( "appicon" ) != null &&
							!string.IsNullOrEmpty( appElement.Element( "appicon" ).Value ) )
						{
							// Built the same way as AppLogo, from the appicon element.
							url = Path.Combine( EnvironmentInfo.GetIonAppDirectory().FullName, "oem" ) + "\\" + appElement.Element( "appicon" ).Value;
						}
					}
				}
				return url;
			}
		}

		/// <summary>
		/// Appends a folder named after the local board type. For example, an R100S board turns
		/// oem\Vendor into oem\Vendor\R100S.
		/// </summary>
		private string PathCombineBoardId( string path )
		{
			// Only the local board is asked, so the subfolder follows the unit the code runs on.
			switch ( BoardInfoWrapper.GetBoardType( BoardInfoBoard.BOARDINFO_BOARD_LOCAL ) )
			{
				case BoardInfoBoardType.BOARDINFO_BOARDID_R100S:
					path = Path.Combine( path, "R100S" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_R200:
					path = Path.Combine( path, "R200" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_R300:
					path = Path.Combine( path, "R300" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_BODYCAM:
					path = Path.Combine( path, "Bodycam" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_PERCEPT360:
					path = Path.Combine( path, "Percept360" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_RENNEDOR_IOT_DUAL:
					path = Path.Combine( path, "RennedorIotDual" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_RENNEDOR_IOT_MICRO:
					path = Path.Combine( path, "RennedorIotMicro" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_R50:
					path = Path.Combine( path, "R50" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_R150:
					path = Path.Combine( path, "R150" );
					break;
				case BoardInfoBoardType.BOARDINFO_BOARDID_PVG:
				case BoardInfoBoardType.BOARDINFO_BOARDID_PCVG:
				case BoardInfoBoardType.BOARDINFO_BOARDID_OPS:
				// These three types and any type not listed keep the path as given, so oem.xml is
				// read straight from the vendor folder.
				default:
					break;
			}

			return path;
		}

		private void Initialize()
		{
			// Checking whether the product oem folder exists decides which branch runs. If the
			// folder exists but has no oem.xml, the app folder is not tried, and the document
			// stays null.
			string productOemDir = System.IO.Path.Combine( EnvironmentInfo.GetIonProdDirectory().FullName, "oem" );
			if ( Directory.Exists( productOemDir ) )
			{
				// Device used oem directory
				string xmlFile = Path.Combine( productOemDir, "oem.xml" );
				if ( File.Exists( xmlFile ) )
				{
					// XDocument.Load throws on malformed XML, and the exception leaves GetInstance
					// while the lock is still being released.
					m_OemXmlDoc = XDocument.Load( xmlFile );
				}
			}
			else
			{
				// The app directory is the fallback used only when the product directory has no
				// oem folder.
				string appOemDir = Path.Combine( EnvironmentInfo.GetIonAppDirectory().FullName, "oem" );
				// Only these four OEM ids get vendor and board subfolders. For example, ZenroTo on
				// an R200 board reads app\oem\ZenroTo\R200\oem.xml. Every other id reads
				// app\oem\oem.xml.
				switch ( BoardInfoWrapper.GetOemId() )
				{
					case BoardInfoOemId.BOARDINFO_OEMID_ALRITRA:
						appOemDir = Path.Combine( appOemDir, "AlriTra" );
						appOemDir = PathCombineBoardId( appOemDir );
						break;
					case BoardInfoOemId.BOARDINFO_OEMID_ZENROTO:
						appOemDir = Path.Combine( appOemDir, "ZenroTo" );
						appOemDir = PathCombineBoardId( appOemDir );
						break;
					case BoardInfoOemId.BOARDINFO_OEMID_ARTEMIS:
						appOemDir = Path.Combine( appOemDir, "Artemis-UK" );
						appOemDir = PathCombineBoardId( appOemDir );
						break;
					case BoardInfoOemId.BOARDINFO_OEMID_GARSAVIK:
						appOemDir = Path.Combine( appOemDir, "GarsaVik" );
						appOemDir = PathCombineBoardId( appOemDir );
						break;
				}

				// Ids outside the switch keep appOemDir as the plain app oem folder.
				string xmlFile = Path.Combine( appOemDir, "oem.xml" );
				if ( File.Exists( xmlFile ) )
				{
					// A missing file leaves m_OemXmlDoc null, so every getter uses its fallback or
					// returns null.
					m_OemXmlDoc = XDocument.Load( xmlFile );
				}
			}
		}
	}
}
