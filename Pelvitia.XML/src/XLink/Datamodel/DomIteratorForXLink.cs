using System;
using System.Xml;
using System.Collections ;

namespace Pelvitia.XML.XLink.Datamodel
{
	
  /// <summary>
  /// This class provides method for searching DOM iterator. It's an 
  /// object for linking itself to XLink.
  /// </summary>
  public class DomIteratorForXLink
  {
    /// <summary>
    /// Set DOM node that you want to start searching.
    /// </summary>
    virtual public XmlNode InitialNode
    {
        set
        {
            if (null == value)
            {
                throw new System.NullReferenceException();
            }
            
            initialNode = value;
            
            // Assigning a node restarts the walk from it and drops any traversal in progress.
            stack.Clear();
            stack.Push(initialNode);
            if (initialNode.HasChildNodes)
            {
                searchChild = true;
            }
            else
            {
                searchChild = false;
            }
        }
        
    }
		
    // DOM node that you want to start searching.
    // Default is null.
    private XmlNode initialNode = null;
		
    // Stack to be used for searching.
    private System.Collections.Stack stack = new System.Collections.Stack();
		
    // Whether searching child nodes or not.
    // If it's true, searching child node.
    // In other words, depth priority search.
    private bool searchChild = false;
		
    /// <summary>
    ///	Constructor
    /// After instance created, please set DOM node 
    /// that you want to start searching searching, by setInitialNode().
    /// </summary>
    public DomIteratorForXLink()
    {
      stack.Clear();
      initialNode = null;
    }

    /// <summary>
    /// Set the DOM node you want to start searching. 
    /// Searching will be started from this DOM node.
    /// </summary>
    /// <param name="initialNode">
    /// DOM node that you want to start searching.
    /// In case of null, Exceptions will be occurred.
    /// </param>
    public virtual void  setInitialNode(XmlNode initialNode)
    {
      if (null == initialNode)
      {
        throw new System.NullReferenceException();
      }
			
      // Save DOM node that you want to start searching.
      this.initialNode = initialNode;
			
      stack.Clear();
      stack.Push(initialNode);
      if (initialNode.HasChildNodes)
      {
        searchChild = true;
      }
      else
      {
        searchChild = false;
      }
    }
		
    /// <summary>
    /// Reset searching status, and start to search from 
    /// initial node again.
    /// </summary>
    public virtual void  reset()
    {
      stack.Clear();
      if (null != initialNode)
      {
        stack.Push(initialNode);
        if (initialNode.HasChildNodes)
          // It's true if initial node have one or more 
          // child node(s).
        {
          searchChild = true;
        }
        else
        {
          searchChild = false;
        }
      }
      else
      {
        searchChild = false;
      }
    }
		
    /// <summary>
    /// Get next xlink:type attribute having element node.
    /// </summary>
    public virtual XmlNode nextNode()
    {
      XmlNode temp = searchNext();
      while (null != temp)
      {
        if (acceptNode(temp))
          // if xlink:type attribute exists.
        {
          return temp;
        }
        temp = searchNext();
      }
      return null;
    }
		
    /// <summary>
    /// Get next node.
    /// </summary>
    private XmlNode searchNext()
    {
      // Reach the end node of xlink:type attribute having 
      // element nodes if the stack is empty.
      if (stack.Count <= 0)
      {
        return null;
      }
      // The node on top of the stack is what this call returns; the stack is only moved on to
      // prepare the next call.
      XmlNode res = (XmlNode) stack.Peek(), node, sibling;
      if (searchChild)
      {
        // Get child node.
        // Set the first child as sibling node.
        node = res.FirstChild;
        // A descent pushes the first child; children with children of their own keep the walk
        // going down.
        stack.Push(node);
        if (!node.HasChildNodes)
        {
          // Searching child nodes in next step 
          // if next node have one or more child node(s)
          searchChild = false;
        }
      }
      else
      {
        while (true)
        {
          // Get element node in top of the stack.
          // In case of depth searching, if there's 
          // no more child node, get sibling node.
          node = (XmlNode) stack.Pop();
					
          // If the stack is empty, end the searching 
          // because all elements have been searched 
          // already.
          if (stack.Count <= 0)
          {
            break;
          }
          // If the stack is not empty, get sibling node.
          sibling = node.NextSibling;
          if (null != sibling)
          {
            stack.Push(sibling);
            if (sibling.HasChildNodes)
            {
              searchChild = true;
            }
            break;
          }
        }
      }
      return res;
    }
		
    /// <summary>
    /// Judge whether the node is element node or not and whether 
    /// xlink:type attribute in scope of XLink is having or not.
    /// </summary>
    /// <returns>
    /// true if the element is XLink element and have xlink:type attribute.
    /// false if the element isn't splitting target.
    /// </returns>
    private bool acceptNode(XmlNode node)
    {
      // Return false because Node isn't element node.
      if (System.Xml.XmlNodeType.Element != node.NodeType)
      {
        return false;
      }
      // Return if splitting target element has xlink:type attribute or not.
      // If xlink:type attribute exists, return true. 
      return ((XmlElement) node).GetAttributeNode("type", "http://www.w3.org/1999/xlink") != null;
    }
  }
}
