using System;

/// <summary>
/// Text helpers for declaration lines and for the default values written into generated code.
/// </summary>
internal static class DeclarationHelpers
{
     internal static bool StartsWithDeclarationKeyword(string line)
     {
          var trimmed = line.TrimStart();
          return _g1323._g1327(trimmed, ElvaLin_g2160.ElvaLin_g2300 + " ") || _g1323._g1327(trimmed, ElvaLin_g2160._g2303 + " ") || _g1323._g1327(trimmed, ElvaLin_g2160._g2302 + " ") || _g1323._g1327(trimmed, ElvaLin_g2160.ElvaLin_g2265 + " ");
     }

     /// <summary>
     /// Takes either single modifier words or one specific two-word pair in either order. Any other
     /// combination returns false.
     /// </summary>
     internal static bool IsDeclarationModifier(string word)
     {
          return word == ElvaLin_g2160._g2303 || word == ElvaLin_g2160.ElvaLin_g2300 || word == ElvaLin_g2160.ElvaLin_g2265 || word == ElvaLin_g2160._g2302 || word == ElvaLin_g2160._g2302 + " " + ElvaLin_g2160.ElvaLin_g2265 || word == ElvaLin_g2160.ElvaLin_g2265 + " " + ElvaLin_g2160._g2302;
     }

     /// <summary>
     /// Returns source text, not a value. Types that _g1008._g1024 accepts short-circuit to "0"
     /// before the switch.
     /// </summary>
     internal static string GetDefaultValue(_g1004 type)
     {

          if (_g1008._g1024(type))
               return "0";

          else
               switch (type)
               {
                    case _g1004.String:
                         {
                              return ElvaLin_g2160.ElvaLin_g2285;
                         }
                    case _g1004.Double:
                         {
                              return "0";
                         }
                    case _g1004.Float:
                         {
                              return "0";
                         }
                    case _g1004.Boolean:
                         {
                              return "false";
                         }
                    case _g1004.Object:
                         {
                              return ElvaLin_g2160.ElvaLin_g2285;
                         }
                    case _g1004.Char:
                         {
                              // Produces the four characters '\0', a char literal with value zero.
                              return "\'\\0\'";
                         }
                    case _g1004.Decimal:
                         {
                              return "0";
                         }
                    case _g1004.Date:
                         {
                              return "default(System.DateTime)";
                         }
                    case _g1004.IntPtr:
                         {
                              return "System.IntPtr.Zero";
                         }
                    case _g1004.UIntPtr:
                         {
                              return "System.UIntPtr.Zero";
                         }
                    default:
                         {

                              return ElvaLin_g2160.ElvaLin_g2285;
                         }
               }
     }

     /// <summary>
     /// Resolves both the keyword and the System-qualified spelling of a type name. Unknown names
     /// either return the same literal as the object case, when nullForUnknown is set, or go on to
     /// the checks that follow the switch.
     /// </summary>
     internal static string GetDefaultValue(string typeName, string typeArguments, bool nullForUnknown)
     {
          {
               if (_g1008._g1024(typeName))
                    return "0";

               switch (typeName)
               {
                    case "string":
                    case "System.String":
                         return GetDefaultValue(_g1004.String);
                    case "bool":
                    case "System.Boolean":
                         return GetDefaultValue(_g1004.Boolean);
                    case "double":
                    case "System.Double":
                         return GetDefaultValue(_g1004.Double);
                    case "object":
                    case "System.Object":
                         return GetDefaultValue(_g1004.Object);
                    case "decimal":
                    case "System.Decimal":
                         return GetDefaultValue(_g1004.Decimal);
                    case "float":
                    case "System.Single":
                         return GetDefaultValue(_g1004.Float);
                    case "char":
                    case "System.Char":
                         return GetDefaultValue(_g1004.Char);
                    case "DateTime":
                    case "System.DateTime":
                         return GetDefaultValue(_g1004.Date);
                    case "IntPtr":
                    case "System.IntPtr":
                         return GetDefaultValue(_g1004.IntPtr);
                    case "UIntPtr":
                    case "System.UIntPtr":
                         return GetDefaultValue(_g1004.UIntPtr);
                    default:
                         if (nullForUnknown)
                              return ElvaLin_g2160.ElvaLin_g2285;

                         break;
               }

               // The name "Nullable" is excluded here, so it never gets a "new ...()" default from
               // this rule.
               if (ElvaLin_g295._g89(typeName) && typeName != "Nullable")
                    return "new " + typeName + typeArguments + "()";

               if (_g1999._g86(typeName))
                    return "0";

               var td = new _g472(typeName, typeArguments);
               // A non-negative index from either field leads to the default-expression form;
               // otherwise the object literal is used.
               if (td._g273 > -1 | td._g473 > -1)
                    return ElvaLin_g2160._g2201 + "(" + typeName + ")";
               else
                    return ElvaLin_g2160.ElvaLin_g2285;
          }
     }
}
