/*
 * Holds one structure node of an element tree. It parses an XML element into leaf elements, nested
 * table structures and numeric cross-references. linkStructure later attaches the referenced
 * structures from the shared CListOfStructure. setDescrElement can rebuild the child list to match
 * a descriptor, and DumpXml writes the tree back out as an XML string. Parsing only records
 * references in pStructTolink, so linkStructure has to run after every referenced structure is
 * registered in the shared list. pX3Id and pIndex start at -1 and can each be set once.
 */
namespace evtarix.x3.comm.protocol.@object {
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
        "evtarix.x3.comm.protocol.object.IX3Element"})]
    public abstract class CX3ElementNodeStructure : global::evtarix.x3.comm.protocol.@object.CX3ElementNode, global::evtarix.x3.comm.protocol.@object.IX3Element {
        // Textual identifier of the node; it is also the prefix for the ids of generated child
        // structures, such as "S1" giving "S1_ADDR" or "S1_TAB".
        private string pId;
        
        // Numeric id, where -1 means unset; setX3Id writes it only while it is -1, and getX3Id
        // fills it lazily from the shared list.
        private int pX3Id;
        
        // Position value, where -1 means unset; setIndex only writes it while it is still -1, so
        // the first value given is kept.
        private int pIndex;
        
        // Set from a ROOT="1" attribute during parsing, or copied from another structure by
        // initCurrent.
        private bool pRoot;
        
        // Maps the number taken from each child's xlink:href to that child's node name, e.g. 12 ->
        // "ADDRESS". Every constructor creates it as a TreeMap, so linkStructure visits the keys
        // in ascending order.
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/String;>;")]
        private global::java.util.Map pStructTolink;
        
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.lornetro.x3.comm.util.CCommException"})]
        public abstract global::org.w3c.dom.Element TreeToXml(int i, global::org.w3c.dom.Element e, global::com.lornetro.util.CXDomUtils cxdu);
        
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        protected internal abstract void init(object aXml);
        
        public abstract global::org.w3c.dom.Element toXmlId(global::com.lornetro.util.CXDomUtils cxdu);
        
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        public abstract override global::org.w3c.dom.Element toXml(global::com.lornetro.util.CXDomUtils cxdu);
        
        [global::IKVM.Attributes.LineNumberTableAttribute(408)]
        public override string getId() {
            return this.pId;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 130, 98, 104, 136, 99, 122, 116, 127, 9, 
            102, 121, 228, 59, 234, 72})]
        public virtual global::evtarix.x3.comm.protocol.@object.IX3Element getElementFromName(global::evtarix.x3.comm.protocol.@object.IX3Element aElem) {
            // Matching is on both the element name and the name id of the probe element.
            string name = aElem.getElementName();
            string nameId = aElem.getElementNameId();
            global::evtarix.x3.comm.protocol.@object.IX3Element x3Elem = null;
            // Walks the current child list in order and stops at the first match, so earlier
            // children win over later ones with the same name.
            for (int i = 0; (i < this.getListElement().size()) 
                        && (x3Elem == null); i++) {
                global::evtarix.x3.comm.protocol.@object.IX3Element listElem = ((global::evtarix.x3.comm.protocol.@object.IX3Element)(this.getListElement().get(i)));
                // A child with a name id matches only when both its name id and its name are equal
                // to the probe's.
                if ((listElem.getElementNameId() != null) 
                            && (java.lang.String.instancehelper_equals(listElem.getElementNameId(), nameId) 
                            && java.lang.String.instancehelper_equals(listElem.getElementName(), name))) {
                    x3Elem = listElem;
                }
                else if ((listElem.getFather() == null) 
                            && java.lang.String.instancehelper_equals(listElem.getElementName(), name)) {
                    x3Elem = listElem;
                }
            }
            return x3Elem;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.SignatureAttribute("(Lcom/sage/x3/comm/protocol/object/IX3Element;Ljava/util/ArrayList<Lcom/sage/x3/comm" +
            "/protocol/object/IX3Element;>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 122, 66, 105, 127, 25, 109, 109, 110, 110, 
            127, 25, 109, 109, 110, 99, 110, 109, 141, 144})]
        protected internal virtual void doAddMissedStructure(global::evtarix.x3.comm.protocol.@object.IX3Element descr, global::java.util.ArrayList aNewListSon) {
            // Creates a fresh child for a descriptor that has no counterpart among the current
            // children, picking the class from the descriptor's type.
            if (descr is global::evtarix.x3.comm.protocol.@object.descr.CDescrStructure) {
                // Nested structures get the id parent id + "_" + descriptor name, e.g. parent "S1"
                // and descriptor "ADDR" give "S1_ADDR".
                global::evtarix.x3.comm.protocol.@object.CX3StructureImpl newStruct = new global::evtarix.x3.comm.protocol.@object.CX3StructureImpl(this, (this.getId() + ("_" + descr.getElementName())), this.getAllStructure());
                newStruct.setElementName(descr.getElementName());
                newStruct.setElementNameId(descr.getElementNameId());
                // add at index size() appends, so the new list keeps the descriptor order.
                aNewListSon.add(aNewListSon.size(), newStruct);
            }
            else if (descr is global::evtarix.x3.comm.protocol.@object.descr.CDescrStructureTab) {
                global::evtarix.x3.comm.protocol.@object.CX3StructureTab newStructTab = new global::evtarix.x3.comm.protocol.@object.CX3StructureTab(this, (this.getId() + ("_" + descr.getElementName())), this.getAllStructure());
                newStructTab.setElementNameId(descr.getElementNameId());
                newStructTab.setElementName(descr.getElementName());
                aNewListSon.add(aNewListSon.size(), newStructTab);
            }
            else {
                // Leaf elements get no id of their own; only their name and name id are copied
                // from the descriptor.
                global::evtarix.x3.comm.protocol.@object.CX3StructElem newElem = new global::evtarix.x3.comm.protocol.@object.CX3StructElem(((global::evtarix.x3.comm.protocol.@object.IX3Element)(this)), this.getAllStructure());
                newElem.setElementNameId(descr.getElementNameId());
                newElem.setElementName(descr.getElementName());
                aNewListSon.add(aNewListSon.size(), newElem);
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.SignatureAttribute("(Lcom/sage/x3/comm/protocol/object/IX3Element;Lcom/sage/x3/comm/protocol/object/" +
            "IX3Element;Ljava/util/ArrayList<Lcom/sage/x3/comm/protocol/object/IX3Element;" +
            ">;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 117, 98, 110, 109, 143})]
        protected internal virtual void doAddExistsStructure(global::evtarix.x3.comm.protocol.@object.IX3Element item, global::evtarix.x3.comm.protocol.@object.IX3Element descr, global::java.util.ArrayList aNewListSon) {
            // Reuses the existing child object, keeping its content, but overwrites its name and
            // name id with the descriptor's.
            aNewListSon.add(aNewListSon.size(), item);
            item.setElementNameId(descr.getElementNameId());
            item.setElementName(descr.getElementName());
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.SignatureAttribute("(Lcom/sage/x3/comm/protocol/object/IX3Element;ILjava/util/ArrayList<Lcom/sage/x3/" +
            "comm/protocol/object/IX3Element;>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 115, 98, 105, 132, 171, 140})]
        protected internal virtual void doUpdateSonExec(global::evtarix.x3.comm.protocol.@object.IX3Element elem, int i, global::java.util.ArrayList aNewListSon) {
            // Searches the old child list, which stays in place until updateStructureSon swaps in
            // the new one, so matches always refer to children that existed before the rebuild.
            global::evtarix.x3.comm.protocol.@object.IX3Element child = this.getElementFromName(elem);
            if (child == null) {
                this.doAddMissedStructure(elem, aNewListSon);
            }
            else {
                this.doAddExistsStructure(child, elem, aNewListSon);
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 108, 98, 109, 104})]
        protected internal virtual global::org.w3c.dom.Element getSchemaDocument() {
            // The cast throws InvalidCastException if the descriptor set on this node is not an
            // IDescrStructure.
            global::evtarix.x3.comm.protocol.@object.descr.IDescrStructure struct_Renamed = ((global::evtarix.x3.comm.protocol.@object.descr.IDescrStructure)(this.getDescrElement()));
            return struct_Renamed.getSchemaDocument();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 106, 162, 99, 100, 195, 168, 100, 195, 108, 
            104, 105, 169, 105, 223, 4, 3, 99, 163})]
        public virtual bool validate(global::org.w3c.dom.Element aStructElt) {
            return true;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 112, 98, 103, 99, 127, 2, 106, 101, 99, 
            140, 202})]
        protected internal virtual void updateStructureSon(global::evtarix.x3.comm.protocol.@object.descr.CX3ElementNodeDescr aStructDescr) {
            // Builds a replacement child list in the descriptor's order. Existing children that no
            // descriptor entry matches are not carried over and drop out when the list is
            // replaced.
            global::java.util.ArrayList aNewListSon = new global::java.util.ArrayList();
            int i = 0;
            for (global::java.util.Iterator iterElem = aStructDescr.getListElement().iterator(); iterElem.hasNext(); ) {
                global::evtarix.x3.comm.protocol.@object.IX3Element elem = ((global::evtarix.x3.comm.protocol.@object.IX3Element)(iterElem.next()));
                {
                    this.doUpdateSonExec(elem, i, aNewListSon);
                    ++i;
                }
            }
            // With a descriptor that has no children the new list is empty, and the current
            // children are then left untouched rather than cleared.
            if ((aNewListSon != null) 
                        && (aNewListSon.size() != 0)) {
                this.setListElement(aNewListSon);
            }
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 42, 130, 104})]
        public virtual void setId(string pId) {
            this.pId = pId;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 34, 162, 106, 146})]
        public override int getX3Id() {
            // Lazy assignment: the first call on an unset id takes the shared list's
            // getNbCurrentStructSerialised value. From then on, setX3Id has no effect.
            if (this.pX3Id == -1) {
                this.pX3Id = this.getAllStructure().getNbCurrentStructSerialised();
            }
            return this.pX3Id;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 35, 98, 106, 104})]
        public virtual void setX3Id(int aId) {
            // Write-once. Once an id came from parsing, copying or getX3Id, later calls are
            // ignored.
            if (this.pX3Id == -1) {
                this.pX3Id = aId;
            }
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(421)]
        public virtual bool isRoot() {
            return this.pRoot;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 36, 97, 67, 104})]
        public virtual void setRoot(bool pRoot) {
            int pRoot_Array = (pRoot) 
                        ? 1
                        : 0;
            this.pRoot = (pRoot_Array != 0);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(75)]
        public override int getIndex() {
            return this.pIndex;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 126, 130, 106, 136})]
        public override void setIndex(int aIndex) {
            // Write-once like setX3Id: only the first index given to a node with pIndex still -1
            // is stored.
            if (this.pIndex == -1) {
                this.pIndex = aIndex;
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 87, 162, 109, 109, 109, 109, 109, 143})]
        protected internal virtual void initCurrent(global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aStruct) {
            // Copies the header fields of another structure. Because setX3Id and setIndex are
            // write-once, the id and index copy only onto a node whose values are still -1.
            this.setElementName(aStruct.getElementName());
            this.setElementNameId(aStruct.getElementNameId());
            this.setId(aStruct.getId());
            // Calling getX3Id on the source may itself assign the source a number from the
            // serialisation counter if its id was still -1.
            this.setX3Id(aStruct.getX3Id());
            this.setRoot(aStruct.isRoot());
            this.setIndex(aStruct.getIndex());
        }
        
        [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/String;>;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(413)]
        public virtual global::java.util.Map getStructTolink() {
            return this.pStructTolink;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 57, 162, 235, 158, 213, 104, 232, 160, 161, 
            200, 236, 160, 134, 106})]
        public CX3ElementNodeStructure(global::evtarix.x3.comm.protocol.@object.CListOfStructure aListOfstruCListOfStructure, global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aFather, string aId) 
                : base(((global::evtarix.x3.comm.protocol.@object.IX3Element)(aFather)), aListOfstruCListOfStructure) {
            // The -1 values act as the unset markers that setX3Id, setIndex and getX3Id test for.
            this.pX3Id = -1;
            this.pIndex = -1;
            this.pRoot = false;
            this.pStructTolink = new global::java.util.TreeMap();
            this.setId(aId);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 53, 130, 140, 107})]
        public CX3ElementNodeStructure(global::evtarix.x3.comm.protocol.@object.CListOfStructure aListOfstruCListOfStructure, global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aFather, string aId, global::org.w3c.dom.Element aElement) 
                : this(aListOfstruCListOfStructure, aFather, aId) {
            // init runs from the constructor, before any subclass constructor body, so an override
            // cannot rely on fields the subclass sets in its own constructor.
            this.init(aElement);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 71, 162, 104, 109, 120, 136, 146, 152, 104, 
            111, 105, 108, 115, 110, 174, 116, 107, 102, 118, 
            159, 19, 191, 30, 122, 110, 115, 110, 144, 233, 
            41, 234, 91})]
        protected internal virtual void init(global::org.w3c.dom.Element xmlFlow) {
            // The node name of the XML element becomes the element name, and child names are later
            // compared against it with an added "_".
            this.setElementName(xmlFlow.getNodeName());
            if (java.lang.String.instancehelper_equals(xmlFlow.getAttribute("ROOT"), "1")) {
                this.setRoot(true);
            }
            // The ID attribute serves twice: as the text id and, converted to a number with -1 as
            // the fallback argument, as the X3 id.
            this.setId(xmlFlow.getAttribute("ID"));
            this.setX3Id(global::com.lornetro.util.CXStringUtils.strToInt(xmlFlow.getAttribute("ID"), -1));
            global::org.w3c.dom.NodeList elements = xmlFlow.getChildNodes();
            // Only Element children are handled; text, comment and whitespace nodes are skipped.
            for (int i = 0; i < elements.getLength(); ++i) {
                global::org.w3c.dom.Node cn = elements.item(i);
                if (cn is global::org.w3c.dom.Element) {
                    string xref = ((global::org.w3c.dom.Element)(global::org.w3c.dom.Element)(cn)).getAttribute("xlink:href");
                    string nodeName = ((global::org.w3c.dom.Element)(global::org.w3c.dom.Element)(cn)).getNodeName();
                    // A child with a non-empty xlink:href is a reference, not content: it is only
                    // recorded in pStructTolink and resolved later by linkStructure.
                    if ((xref != null) 
                                && (java.lang.String.instancehelper_length(xref) != 0)) {
                        // Keeps only the digits of the reference, e.g. "#S12" becomes "12". Every
                        // digit is kept, so "A1B2" becomes "12".
                        xref = java.lang.String.instancehelper_replaceAll(xref, "[^0-9]", "");
                        int xrefNum = global::com.lornetro.util.CXStringUtils.strToInt(xref, -1);
                        if (xrefNum != -1) {
                            this.getStructTolink().put(new global::java.lang.Integer(xrefNum), nodeName);
                        }
                    }
                    else if (java.lang.String.instancehelper_startsWith(cn.getNodeName(), this.getElementName() + "_")) {
                        this.addX3Element(new global::evtarix.x3.comm.protocol.@object.CX3StructureTab(this, this.getId() + "_TAB", ((global::org.w3c.dom.Element)(global::org.w3c.dom.Element)(cn)), this.getAllStructure()));
                    }
                    else {
                        // Any other child is a leaf carrying the element's text content.
                        global::evtarix.x3.comm.protocol.@object.CX3StructElem element = new global::evtarix.x3.comm.protocol.@object.CX3StructElem(((global::evtarix.x3.comm.protocol.@object.IX3Element)(this)), this.getAllStructure(), ((global::org.w3c.dom.Element)(global::org.w3c.dom.Element)(cn)).getTextContent());
                        element.setElementName(cn.getNodeName());
                        string ind = ((global::org.w3c.dom.Element)(global::org.w3c.dom.Element)(cn)).getAttribute("IND");
                        // An empty IND attribute is treated as absent, leaving the leaf's index
                        // unset.
                        if ((ind != null) 
                                    && (java.lang.String.instancehelper_length(ind) != 0)) {
                            element.setIndice(global::com.lornetro.util.CXStringUtils.strToInt(ind, -1));
                        }
                        this.addX3Element(element);
                    }
                }
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 55, 66, 233, 158, 208, 104, 232, 160, 161, 
            200, 236, 160, 139, 106})]
        public CX3ElementNodeStructure(string aId) {
            // This constructor has no father or shared list; the constructors that take those
            // either set them through the base constructor or afterwards through setFather and
            // setAllStructure.
            this.pX3Id = -1;
            this.pIndex = -1;
            this.pRoot = false;
            this.pStructTolink = new global::java.util.TreeMap();
            this.setId(aId);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 48, 98, 138, 106})]
        public CX3ElementNodeStructure(string aId, string aXmlFlow) 
                : this(aId) {
            // The cast to object sends the XML string to the abstract init(object) overload, not
            // to init(Element).
            this.init(((object)(aXmlFlow)));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 96, 130, 111, 113, 106, 103, 138, 136, 114, 
            133, 191, 9, 99, 104})]
        public virtual string DumpXml() {
            try {
                // Passes -1 and a null parent element to TreeToXml, and uses the element it
                // returns as the root of the output.
                global::org.w3c.dom.Element xElem = this.TreeToXml(-1, null, new global::com.lornetro.util.CXDomUtils());
                // Declares the xlink namespace on the root so the xlink:href attributes written
                // for linked structures are bound to a prefix.
                xElem.setAttribute("xmlns:xlink", "http://www.w3.org/1999/xlink");
                if (this.validate(xElem)) {
                    global::java.io.StringWriter output = new global::java.io.StringWriter();
                    this.flushElement(xElem, output, true);
                    string retVal = output.toString();
                    // replaceAll changes every occurrence of "root" in the whole text to "ROOT",
                    // not only an element or attribute name.
                    retVal = java.lang.String.instancehelper_replaceAll(retVal, "root", "ROOT");
                    return retVal;
                }
                else {
                    throw new global::com.lornetro.x3.comm.util.CCommException(50, "flux XML non valide");
                }
            }
            catch (global::System.Exception ex) {
                // Java exceptions are printed and rethrown as CCommException with code 50;
                // anything MapException returns null for is rethrown unchanged.
                global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (e == null) {
                    throw;
                }
                java.lang.Throwable.instancehelper_printStackTrace(e);
                throw new global::com.lornetro.x3.comm.util.CCommException(50, "flux XML non valide");
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 89, 162, 104, 105, 143})]
        public override void setDescrElement(global::evtarix.x3.comm.protocol.@object.IX3Element aEleme) {
            // Stores the descriptor through the base class first; only a CDescrStructure then
            // triggers the rebuild of the child list.
            base.setDescrElement(aEleme);
            if (aEleme is global::evtarix.x3.comm.protocol.@object.descr.CDescrStructure) {
                this.updateStructureSon(((global::evtarix.x3.comm.protocol.@object.descr.CDescrStructure)(aEleme)));
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 84, 130, 135, 136, 99, 127, 2, 105, 107, 
            105, 139, 137, 104, 134})]
        protected internal virtual void init(global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aStruct) {
            // A null source is ignored and leaves this node unchanged.
            if (aStruct != null) {
                this.initCurrent(aStruct);
                global::evtarix.x3.comm.protocol.@object.IX3Element listElem = null;
                for (global::java.util.Iterator iterElem = aStruct.getListElement().iterator(); iterElem.hasNext(); ) {
                    global::evtarix.x3.comm.protocol.@object.IX3Element elem = ((global::evtarix.x3.comm.protocol.@object.IX3Element)(iterElem.next()));
                    {
                        // CX3Structure is tested before CX3StructureTab, so a child of both types
                        // is copied through newNodeElem; anything else is copied as a leaf through
                        // newSheet.
                        if (elem is global::evtarix.x3.comm.protocol.@object.CX3Structure) {
                            listElem = this.newNodeElem(elem);
                        }
                        else if (elem is global::evtarix.x3.comm.protocol.@object.CX3StructureTab) {
                            listElem = this.newNodeTab(elem);
                        }
                        else {
                            listElem = this.newSheet(elem);
                        }
                        this.addX3Element(listElem);
                    }
                }
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 77, 66, 140, 99, 127, 7, 115, 100, 104, 
            120, 168, 131})]
        public virtual void linkStructure() {
            // The null check covers a map cleared through setStructTolink.
            if (this.pStructTolink != null) {
                global::evtarix.x3.comm.protocol.@object.IX3Element newStruct = null;
                for (global::java.util.Iterator iterStruct = this.pStructTolink.keySet().iterator(); iterStruct.hasNext(); ) {
                    global::java.lang.Integer xrefNum = ((global::java.lang.Integer)(iterStruct.next()));
                    {
                        // Looks up each reference by the decimal text of its number, e.g. 12
                        // becomes "12", in the shared structure list. Numbers the list does not
                        // know are skipped without error.
                        newStruct = this.getAllStructure().getStructure(xrefNum.toString());
                        if (newStruct != null) {
                            // The found structure is reparented to this node and takes the
                            // referring child's node name as its name id, so later name-id
                            // matching in getElementFromName finds it.
                            newStruct.setFather(this);
                            newStruct.setElementNameId(((string)(this.pStructTolink.get(xrefNum))));
                            // The map is not cleared here, so each further call adds the same
                            // structures again.
                            this.addX3Element(newStruct);
                        }
                    }
                }
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 61, 162, 233, 158, 229, 104, 232, 160, 161, 
            200, 236, 160, 119})]
        public CX3ElementNodeStructure() {
            this.pX3Id = -1;
            this.pIndex = -1;
            this.pRoot = false;
            // Leaves pId null and sets no father or shared list; callers must supply these before
            // using getX3Id, which reads from the shared list.
            this.pStructTolink = new global::java.util.TreeMap();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 59, 98, 235, 158, 223, 104, 232, 160, 161, 
            200, 236, 160, 125})]
        public CX3ElementNodeStructure(global::evtarix.x3.comm.protocol.@object.CListOfStructure aListOfstruCListOfStructure, global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aFather) 
                : base(((global::evtarix.x3.comm.protocol.@object.IX3Element)(aFather)), aListOfstruCListOfStructure) {
            this.pX3Id = -1;
            this.pIndex = -1;
            this.pRoot = false;
            this.pStructTolink = new global::java.util.TreeMap();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 58, 130, 140})]
        public CX3ElementNodeStructure(global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aFather, string aId, global::evtarix.x3.comm.protocol.@object.CListOfStructure aListOfstruCListOfStructure) 
                : this(aListOfstruCListOfStructure, aFather, aId) {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 54, 98, 142})]
        public CX3ElementNodeStructure(global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aFather, string aId, global::org.w3c.dom.Element aElement, global::evtarix.x3.comm.protocol.@object.CListOfStructure aListOfstruCListOfStructure) 
                : this(aListOfstruCListOfStructure, aFather, aId, aElement) {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 51, 98, 138, 106})]
        public CX3ElementNodeStructure(string aId, global::org.w3c.dom.Element aElement) 
                : this(aId) {
            this.init(aElement);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 50, 162, 107, 104, 107})]
        public CX3ElementNodeStructure(global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aFather, string aId, string aXmlFlow, global::evtarix.x3.comm.protocol.@object.CListOfStructure aListOfstruCListOfStructure) 
                : this(aId, aXmlFlow) {
            // The chained constructor has already run init before these two calls, so parsing runs
            // without the father and the shared list.
            this.setFather(((global::evtarix.x3.comm.protocol.@object.IX3Element)(aFather)));
            this.setAllStructure(aListOfstruCListOfStructure);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 47, 162, 140, 107})]
        public CX3ElementNodeStructure(global::evtarix.x3.comm.protocol.@object.CListOfStructure aListOfstruCListOfStructure, global::evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure aFather, string aId, string aXmlFlow) 
                : this(aListOfstruCListOfStructure, aFather, aId) {
            this.init(((object)(aXmlFlow)));
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(393)]
        public override byte[] toBinary() {
            return null;
        }
        
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/String;>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 38, 98, 104})]
        public virtual void setStructTolink(global::java.util.Map pStructTolink) {
            // Replaces the map wholesale; the getter hands out this same object, so changes
            // through either reach linkStructure.
            this.pStructTolink = pStructTolink;
        }
    }
}
