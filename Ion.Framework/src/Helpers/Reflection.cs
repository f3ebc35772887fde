using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Ion.Framework.Helpers
{
	/// <summary>
	/// Helpers to create, inspect and invoke types and members by name.
	/// </summary>
	/// 
	public sealed class Reflection
	{
		public Reflection()
		{
		}

		/// <summary>
		/// Returns an instance of an object without needing to reference the assembly.
		/// Only works with parameterless constructors.
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		public static object CreateInstance(string reference)
		{
			try
			{
				return CreateInstance(reference, null);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Returns an instance of an object with given parameters without needing to reference the assembly.
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public static object CreateInstance(string reference, params object[] parameters)
		{
			try
			{
				if(reference == null || reference == String.Empty)
				{
					throw new IonException(StringTable.Load("E_TARGET_EXCEPTION"), new object[]{reference});
				}

				// The reference has the form "Type, Assembly", for example "My.Ns.Widget, MyLib",
				// and any further comma-separated parts are ignored.
				string[] parms = reference.Split(',');
				if(parms.Length < 2)
				{
					throw new IonException(StringTable.Load("E_TARGET_EXCEPTION"), new object[]{reference});
				}

				string className = String.Empty;
				string assemblyName = String.Empty;

				//Reversed params could exist. The longer part is taken as the class name.
				string type = parms[0].Trim();
				string assembly = parms[1].Trim();

				// The order can be reversed, so the longer part is treated as the class name:
				// "MyLib, My.Ns.Widget" still works.
				if(type.Length > assembly.Length)
				{
					className = type;
					assemblyName = assembly;
				}
				else
				{
					className = assembly;
					assemblyName = type;
				}

				Assembly tempAss = null;
				try
				{
					tempAss = Assembly.Load(assemblyName);
				}
				catch(Exception)
				{
						
				}

				if(tempAss == null)
				{
					try
					{
						tempAss = Assembly.Load(assemblyName);
					}
					catch(Exception)
					{
					}
				}

				if(tempAss == null)
				{
					throw new IonException(StringTable.Load("E_TARGET_EXCEPTION"), new object[]{reference});
				}

				if(parameters == null)
				{
					// The instance is null when the assembly has no type with that name.
					return tempAss.CreateInstance(className);
				}

				return tempAss.CreateInstance(className, true,
					BindingFlags.CreateInstance,
					null, 
					parameters, 
					null, 
					null);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static Type GetType(string reference)
		{
			try
			{
				if(reference == null || reference == String.Empty)
				{
					throw new IonException(StringTable.Load("E_TARGET_EXCEPTION"), new object[]{reference});
				}

				string[] parms = reference.Split(',');
				if(parms.Length < 2)
				{
					throw new IonException(StringTable.Load("E_TARGET_EXCEPTION"), new object[]{reference});
				}

				string className;
				string assemblyName;

				//Reversed params could exist. The longer part is taken as the class name.
				string type = parms[0].Trim();
				string assembly = parms[1].Trim();

				if(type.Length > assembly.Length)
				{
					className = type;
					assemblyName = assembly;
				}
				else
				{
					className = assembly;
					assemblyName = type;
				}

				Assembly tempAss = Assembly.Load(assemblyName);
				if(tempAss == null)
				{
					throw new IonException(StringTable.Load("E_TARGET_EXCEPTION"), new object[]{reference});
				}

				// Returns null when the assembly has no type with that name.
				return tempAss.GetType(className);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Gets a list of all types in the given assembly that implements the given interface
		/// </summary>
		/// <param name="interfaceType"></param>
		/// <param name="assemblyFilePath"></param>
		/// <returns></returns>
		public static List<Type> GetTypesWithInterface(Type interfaceType, string assemblyFilePath)
		{
			List<Type> list = new List<Type>();
			try
			{
				Assembly ass = Assembly.LoadFile(assemblyFilePath);
				Type[] types = ass.GetTypes();
				Type instance;
				foreach (Type typeName in types)
				{
					// Matches by interface name only and ignoring case, so interfaces with the
					// same name in other namespaces also count.
					instance = typeName.GetInterface(interfaceType.Name, true);
					if (instance != null)
					{
						list.Add(typeName);
					}
				}
			}
			catch (Exception)
			{
			}
			return list;
		}

		public static void GetPropertyInfo(object rootObject, string fullPropertyName, bool nameIncludeRoot, out object bindObject, out PropertyInfo bindProperty)
		{
			try
			{
				string[] properties = fullPropertyName.Split('.');
				// With nameIncludeRoot the first segment names the root itself and is skipped.
				int start = (nameIncludeRoot)?1:0;

				if (start >= properties.Length)
				{
					bindObject = null;
					bindProperty = null;
					return;
				}

				object parentObject = rootObject;
				PropertyInfo property = null;
				for(int i = start; i < properties.Length; i++)
				{
					property = parentObject.GetType().GetProperty(properties[i]);

					// Walks to the owner of the last segment: for "Root.A.B" with the root
					// included, the object is root.A and the property is B.
					if (i != properties.Length - 1)
					{
						parentObject = property.GetValue(parentObject, null);
					}
				}
				bindObject = parentObject;
				bindProperty = property;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static object Invoke(object objectToInvoke, string method, params object[] parameters)
		{
			try
			{
				// The method name is matched case-insensitively among public instance methods.
				MethodInfo mi;
				try
				{
					mi = objectToInvoke.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				}
				catch (AmbiguousMatchException)
				{
					// Several candidates: let the binder pick the one that fits the parameters.
					return objectToInvoke.GetType().InvokeMember(method, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, objectToInvoke, parameters, CultureInfo.CurrentCulture);
				}
				if(mi == null)
				{
					// A missing method also gives null, the same result as a void method.
					return null;
				}
				return mi.Invoke(objectToInvoke, BindingFlags.Public, null, parameters, CultureInfo.CurrentCulture);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static string StackTrace(int level)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				StackTrace stackTrace = new StackTrace();
				StackFrame[] stackFrames = stackTrace.GetFrames();

				int maxDepth = (stackFrames.Length > level) ? level : stackFrames.Length;
				// Frame 0 is this method, so it is skipped.
				int minDepth = (stackFrames.Length > 0) ? 1 : 0;

				// Returns up to level-1 caller names, for example level 3 gives frames 1 and 2.
				for (int iStackDepth = minDepth; iStackDepth < maxDepth; iStackDepth++)
				{
					sb.Append(stackFrames[iStackDepth].GetMethod().Name);
					sb.Append(" -> ");
				}
			}
			catch{}
			return sb.ToString();
		}
	}
} //namespace Ion.Framework.Helpers
