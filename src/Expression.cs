/*
 * Represents a query condition as text with ? placeholders, plus the parameter values those
 * placeholders take, in order. The operators join two conditions into a new one and concatenate
 * both parameter lists left then right, so positions still line up with the combined text.
 */
using System.Collections;

namespace ObjectQuery
{
    public class Expression
    {
        #region Properties

        private string value;
        private ICollection paramList;
        public string Value
        {
            get { return this.value; }
        }

        public ICollection ParamList
        {
            get { return paramList; }
        }

        #endregion

        #region .Ctor

        public Expression(ICollection paramsList, string value)
        {
            this.paramList = paramsList;
            this.value = value;
        }

        #endregion

        #region Operators

        public static Expression operator &(Expression lhs, Expression rhs)
        {
            string v = string.Format("({0} and {1})", lhs.Value, rhs.Value);
            ArrayList param = new ArrayList(lhs.ParamList);
            param.AddRange(rhs.ParamList);
            return new Expression(param, v);
        }

        public static Expression operator !(Expression expression)
        {
            string v = string.Format("(not {0})", expression.value);
            return new Expression(expression.ParamList, v);
        }

        public static Expression operator |(Expression lhs, Expression rhs)
        {
            string v = string.Format("({0} or {1})", lhs.Value, rhs.Value);
            ArrayList param = new ArrayList(lhs.ParamList);
            param.AddRange(rhs.ParamList);
            return new Expression(param, v);
        }

        /// <summary>
        /// Both true and false return false, so C# evaluates a &amp;&amp; b as a &amp; b and a || b
        /// as a | b; the result is always the combined expression and never a short-circuit.
        /// </summary>
        public static bool operator true(Expression p)
        {
            return false;
        }

        public static bool operator false(Expression p)
        {
            return false;
        }

        #endregion
    }
}
