// Stand-in for javax.xml.xpath of the Java class library: XPath evaluation over the
// org.w3c.dom nodes of org/w3c/dom/XmlDom.cs with System.Xml.XPath.
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using QName = javax.xml.@namespace.QName;

namespace javax.xml.xpath
{
    public class XPathException : java.lang.Exception
    {
        public XPathException(string message) : base(message)
        {
        }
    }

    public class XPathExpressionException : XPathException
    {
        public XPathExpressionException(string message) : base(message)
        {
        }
    }

    public sealed class XPathConstants
    {
        public static readonly QName NUMBER = new QName("http://www.w3.org/1999/XSL/Transform", "NUMBER");
        public static readonly QName STRING = new QName("http://www.w3.org/1999/XSL/Transform", "STRING");
        public static readonly QName BOOLEAN = new QName("http://www.w3.org/1999/XSL/Transform", "BOOLEAN");
        public static readonly QName NODESET = new QName("http://www.w3.org/1999/XSL/Transform", "NODESET");
        public static readonly QName NODE = new QName("http://www.w3.org/1999/XSL/Transform", "NODE");
        public const string DOM_OBJECT_MODEL = "http://java.sun.com/jaxp/xpath/dom";

        private XPathConstants()
        {
        }
    }

    public class XPathFactory
    {
        protected XPathFactory()
        {
        }

        public static XPathFactory newInstance()
        {
            return new XPathFactory();
        }

        public virtual XPath newXPath()
        {
            return new XPath();
        }
    }

    public class XPath
    {
        internal XPath()
        {
        }

        /// <summary>
        /// This does nothing, because this XPath keeps no resolver or namespace context; Java's
        /// reset restores the resolvers and namespace context the XPath was created with.
        /// </summary>
        public virtual void reset()
        {
        }

        public virtual string evaluate(string expression, object item)
        {
            return (string)evaluate(expression, item, XPathConstants.STRING);
        }

        /// <summary>
        /// Evaluates on a node of the System.Xml backed DOM; NODE gives the first node or null,
        /// NODESET a NodeList, STRING, NUMBER and BOOLEAN the XPath conversions.
        /// </summary>
        public virtual object evaluate(string expression, object item, QName returnType)
        {
            if (expression == null || returnType == null) throw new java.lang.NullPointerException();
            XmlNode node = org.w3c.dom.XmlDom.unwrap(item as org.w3c.dom.Node);
            if (node == null && item is org.w3c.dom.Node foreign)
            {
                var doc = new XmlDocument();
                node = org.w3c.dom.XmlDom.import(doc, foreign, true);
                doc.AppendChild(node);
            }
            XPathNavigator nav = (node ?? new XmlDocument()).CreateNavigator();
            object value;
            try
            {
                XPathExpression expr = XPathExpression.Compile(expression);
                if (returnType.Equals(XPathConstants.STRING)) expr = XPathExpression.Compile("string(" + expression + ")");
                else if (returnType.Equals(XPathConstants.NUMBER)) expr = XPathExpression.Compile("number(" + expression + ")");
                else if (returnType.Equals(XPathConstants.BOOLEAN)) expr = XPathExpression.Compile("boolean(" + expression + ")");
                value = nav.Evaluate(expr);
            }
            catch (System.Xml.XPath.XPathException e)
            {
                throw new XPathExpressionException(e.Message);
            }
            catch (System.ArgumentException e)
            {
                throw new XPathExpressionException(e.Message);
            }
            if (returnType.Equals(XPathConstants.NODE) || returnType.Equals(XPathConstants.NODESET))
            {
                var it = value as XPathNodeIterator;
                if (it == null) throw new XPathExpressionException("The expression does not give a node-set: " + expression);
                var nodes = new List<XmlNode>();
                while (it.MoveNext())
                {
                    if (it.Current is IHasXmlNode has) nodes.Add(has.GetNode());
                }
                if (returnType.Equals(XPathConstants.NODE)) return nodes.Count == 0 ? null : org.w3c.dom.XmlDom.wrap(nodes[0]);
                return new org.w3c.dom.XmlDomNodeList(nodes);
            }
            // Any returnType other than the five XPathConstants reaches this line and gives the
            // raw System.Xml result, where Java throws IllegalArgumentException.
            return value;
        }
    }
}
