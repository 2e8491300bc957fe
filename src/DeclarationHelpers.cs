/*
 * Produces source-text fragments for declarations: it tests for access-modifier keywords taken
 * from Keywords and builds default-value expressions for types. The string overload of
 * GetDefaultValue maps known type names onto the PrimitiveType overload. For other names it falls
 * back to structure, enum and IndexPairs checks.
 */
using System;

internal static class DeclarationHelpers
{
     internal static bool StartsWithDeclarationKeyword(string line)
     {
          // The modifier must be followed by a space once leading whitespace is removed, so
          // "private int x" matches but "privateField" does not.
          var trimmed = line.TrimStart();
          return Extensions.StartsWithOrdinal(trimmed, Keywords.Private + " ") || Extensions.StartsWithOrdinal(trimmed, Keywords.Public + " ") || Extensions.StartsWithOrdinal(trimmed, Keywords.Protected + " ") || Extensions.StartsWithOrdinal(trimmed, Keywords.Internal + " ");
     }

     internal static bool IsDeclarationModifier(string word)
     {
          // Compares the whole word exactly, and also accepts the two-word protected/internal pair
          // in either order, joined by a single space.
          return word == Keywords.Public || word == Keywords.Private || word == Keywords.Internal || word == Keywords.Protected || word == Keywords.Protected + " " + Keywords.Internal || word == Keywords.Internal + " " + Keywords.Protected;
     }

     /// <summary>
     /// Returns source text, not a value. Types that TypeInference.IsIntegralType accepts short-circuit to "0"
     /// before the switch.
     /// </summary>
     internal static string GetDefaultValue(PrimitiveType type)
     {

          if (TypeInference.IsIntegralType(type))
               return "0";

          else
               switch (type)
               {
                    case PrimitiveType.String:
                         {
                              return Keywords.Null;
                         }
                    case PrimitiveType.Double:
                         {
                              return "0";
                         }
                    case PrimitiveType.Float:
                         {
                              return "0";
                         }
                    case PrimitiveType.Boolean:
                         {
                              return "false";
                         }
                    case PrimitiveType.Object:
                         {
                              return Keywords.Null;
                         }
                    case PrimitiveType.Char:
                         {
                              // Returns the four-character text of a char literal for the null
                              // character, not the character itself.
                              return "\'\\0\'";
                         }
                    case PrimitiveType.Decimal:
                         {
                              return "0";
                         }
                    case PrimitiveType.Date:
                         {
                              return "default(System.DateTime)";
                         }
                    case PrimitiveType.IntPtr:
                         {
                              return "System.IntPtr.Zero";
                         }
                    case PrimitiveType.UIntPtr:
                         {
                              return "System.UIntPtr.Zero";
                         }
                    default:
                         {

                              // Any other PrimitiveType gives the null keyword text.
                              return Keywords.Null;
                         }
               }
     }

     internal static string GetDefaultValue(string typeName, string typeArguments, bool nullForUnknown)
     {
          {
               // Integral names return "0" before the switch. Known names, whether keywords or
               // System-qualified, then go through the PrimitiveType overload, so "System.Boolean"
               // gives "false".
               if (TypeInference.IsIntegralType(typeName))
                    return "0";

               switch (typeName)
               {
                    case "string":
                    case "System.String":
                         return GetDefaultValue(PrimitiveType.String);
                    case "bool":
                    case "System.Boolean":
                         return GetDefaultValue(PrimitiveType.Boolean);
                    case "double":
                    case "System.Double":
                         return GetDefaultValue(PrimitiveType.Double);
                    case "object":
                    case "System.Object":
                         return GetDefaultValue(PrimitiveType.Object);
                    case "decimal":
                    case "System.Decimal":
                         return GetDefaultValue(PrimitiveType.Decimal);
                    case "float":
                    case "System.Single":
                         return GetDefaultValue(PrimitiveType.Float);
                    case "char":
                    case "System.Char":
                         return GetDefaultValue(PrimitiveType.Char);
                    case "DateTime":
                    case "System.DateTime":
                         return GetDefaultValue(PrimitiveType.Date);
                    case "IntPtr":
                    case "System.IntPtr":
                         return GetDefaultValue(PrimitiveType.IntPtr);
                    case "UIntPtr":
                    case "System.UIntPtr":
                         return GetDefaultValue(PrimitiveType.UIntPtr);
                    default:
                         // With nullForUnknown, every unlisted name gives the null keyword, and
                         // the structure, enum and IndexPairs checks are skipped.
                         if (nullForUnknown)
                              return Keywords.Null;

                         break;
               }

               // When CodeDetailsPass.IsStructure accepts the name and it is not Nullable, the
               // result is a constructor call with the type arguments, e.g. "Point" with "" gives
               // "new Point()".
               if (CodeDetailsPass.IsStructure(typeName) && typeName != "Nullable")
                    return "new " + typeName + typeArguments + "()";

               if (CodeDetailsPass.IsEnum(typeName))
                    return "0";

               // If IndexPairs reports either start position, the result is Keywords.Default with
               // typeName in parentheses, without typeArguments. Otherwise it is the null keyword.
               var td = new IndexPairs(typeName, typeArguments);
               if (td.PrimaryStart > -1 | td.SecondaryStart > -1)
                    return Keywords.Default + "(" + typeName + ")";
               else
                    return Keywords.Null;
          }
     }
}
