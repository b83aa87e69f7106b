/*
 * Reflection helpers that act on any object's instance members, public or not. One helper calls a
 * parameterless method by name. The other collects the non-null values of every field whose type
 * has a given short name. Both return false or an empty list when the object or the name is null
 * or empty.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

public class Utils_Code
{
    // Will find/run specified private class method for instance of class
    // ------------------------------------------------
    public static bool MethodPrivate_FindAndRun(object parent, string method_name)
    {
        if ((parent != null) && (!string.IsNullOrEmpty(method_name)))
        {
            // Only the name is matched, so overloads sharing the name make GetMethod throw
            // AmbiguousMatchException.
            MethodInfo method_info = parent.GetType().GetMethod(method_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method_info != null)
            {
                // No arguments are passed, so a method that takes parameters throws here and does
                // not return false.
                method_info.Invoke(parent, null);

                return true;
            }
            else
                return false;
        }
        else
            return false;
    }


    // Will find all instances of specified private class within a class (eg instances of Toolstrip)
    // -------------------------------------------------------------------------------------------------
    public static List<object> ClassPrivate_HandlesGetList(object parent, string class_name)
    {
        List<object> object_handles = new List<object>();

        if ((parent != null) && (!string.IsNullOrEmpty(class_name)))
        {
            FieldInfo[] field_info_array = parent.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            for (int i = 0; i < field_info_array.Length; i++)
            {
                FieldInfo field_info = field_info_array[i];
                // Only the short type name is compared, so equal names from different namespaces
                // both match, and derived types do not.
                if (field_info.FieldType.Name == class_name)
                {
                    object? control_handle = field_info.GetValue(parent);
                    if (control_handle is not null)
                    {
                        object_handles.Add(control_handle);
                    }
                }
            }

            return object_handles;
        }
        else
            return object_handles;
    }
}
