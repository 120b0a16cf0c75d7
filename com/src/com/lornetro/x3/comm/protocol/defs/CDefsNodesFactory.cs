/*
 * Builds and hands out the table of protocol node definitions, guarding the build with one static
 * CFactoryLocker so that concurrent callers do not fill the table at the same time. makeDefs tries
 * to take the locker for the current thread. A caller that fails polls isFactoryLocked every 10
 * ms, tracing each wait, until the locker reads free. It then returns the CDefsNodes already
 * reported loaded or, after preparing the unmarshalling functions if they are not loaded, creates
 * a new CDefsNodes and registers 68 CDefNode entries on it. Both branches release the locker for
 * the current thread before returning.
 */
namespace com.lornetro.x3.comm.protocol.defs {
    /// <summary>
    /// Apart from an empty public constructor, the class holds only static state and static
    /// helpers. The Obsolete attribute on the class and on makeDefs makes the compiler warn at each
    /// use but does not change how the code runs.
    /// </summary>
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Super)]
    [global::System.Obsolete]
    public class CDefsNodesFactory : global::java.lang.Object {
        /// <summary>
        /// Creates the single locker before any static member of the class is used, so lockfactory,
        /// isFactoryLocked and unlockfactory can dereference sLocker without a null check. Because
        /// the class declares an explicit static constructor, the runtime runs it before the first
        /// access to any static member.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static CDefsNodesFactory() {
            sLocker = new global::com.lornetro.x3.comm.protocol.defs.CFactoryLocker();
        }
        
        /// <summary>
        /// Shared by every thread that calls makeDefs. Lock, isLocked and unlock are each passed
        /// through to this one instance, so the wait loop in makeDefs and the release at its end
        /// both act on the same locker state. It is assigned only in the static constructor.
        /// </summary>
        private static global::com.lornetro.x3.comm.protocol.defs.CFactoryLocker sLocker;
        
        /// <summary>
        /// Has an empty body, so calling it does nothing except make the static constructor run
        /// first if it has not already run.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void kz() {
        }
        
        /// <summary>
        /// Returns the node-definition table for the given tracer and builds it when CDefsNodes
        /// does not report itself loaded. The flow is: acquire or wait on the locker, choose
        /// between the existing table and a fresh build, then release the locker. aTracer is passed
        /// to lock, unlock, prepareDefs and the CDefsNodes constructor. Every path past the wait
        /// loop calls traceLevelFilter on it, so a null tracer throws there unless the locker
        /// throws first.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Obsolete]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 129, 66, 145, 136, 137, 139, 104, 109, 109, 114, 111, 104, 230, 
            69, 227, 69, 168, 139, 104, 109, 109, 114, 111, 168, 236, 73, 107, 104, 109, 
            109, 111, 232, 69, 136, 167, 232, 84, 127, 17, 109, 109, 137, 127, 17, 109, 
            109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 
            137, 127, 17, 109, 109, 114, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 
            137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 
            127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 
            17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 
            109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 
            109, 114, 137, 127, 17, 109, 109, 114, 137, 127, 17, 109, 109, 114, 137, 127, 
            17, 109, 109, 114, 137, 127, 17, 109, 109, 114, 137, 127, 17, 109, 109, 114, 
            137, 127, 17, 109, 109, 114, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 
            137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 
            127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 
            17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 
            109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 
            109, 137, 127, 17, 109, 109, 114, 137, 127, 17, 109, 109, 137, 127, 17, 109, 
            109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 
            137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 
            127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 
            17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 
            109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 
            109, 114, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 
            109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 
            137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 
            127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 114, 114, 
            137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 
            127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 114, 137, 
            127, 17, 109, 109, 114, 137, 127, 17, 109, 109, 137, 127, 17, 109, 109, 137, 
            127, 17, 109, 109, 114, 137, 127, 17, 109, 109, 114, 114, 233, 74, 107, 105, 
            110, 110, 116, 112, 233, 70, 141})]
        public static global::com.lornetro.x3.comm.protocol.defs.CDefsNodes makeDefs(global::com.lornetro.tracecli.ITracer aTracer) {
            // lockfactory returns a bool from the shared locker, and the loop runs only when that
            // bool is false. The loop re-reads isFactoryLocked before each pass and leaves as soon
            // as it reads false. A caller that gets true, or that finds the locker already free,
            // goes straight on. With a 10 ms pause per pass, a wait of about half a second runs
            // the body roughly 50 times, and each pass traces once when level 9 is enabled.
            if (!global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory.lockfactory(aTracer, global::java.lang.Thread.currentThread())) for (; global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory.isFactoryLocked();) {
                // Pauses the polling thread so that the loop does not spin. An interruption that
                // surfaces as a Java exception is absorbed inside tempo, so the loop simply
                // re-checks the locker sooner.
                global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory.tempo(10L);
                // Trace output is built only when level 9 passes the filter, so at lower levels a
                // wait costs only the sleep and the isFactoryLocked call. The buffer taken with
                // popTraceBuffer is handed back with pushTraceBuffer in the same block, after
                // trace has used it. The ALREADY EXISTS, START and END messages below follow the
                // same pattern.
                if (aTracer.traceLevelFilter(9)) {
                    global::com.lornetro.tracecli.CTraceBuffer waitBuffer = aTracer.popTraceBuffer();
                    waitBuffer.appendMethodName("makeDefs");
                    waitBuffer.append(" WAIT");
                    // The count logged while waiting is read from CDefsActions.getNbDefs, which is
                    // a different class from the CDefsNodes.getNbDefs used in the ALREADY EXISTS
                    // message.
                    waitBuffer.appendDescr("nbDefs", global::com.lornetro.x3.comm.protocol.defs.CDefsActions.getNbDefs());
                    // ClassLiteral supplies the Java class object of this factory as the trace
                    // source, so these messages are attributed to CDefsNodesFactory in the trace.
                    aTracer.trace(global::ikvm.@internal.ClassLiteral<global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory>.Value, 9, waitBuffer);
                    aTracer.pushTraceBuffer(waitBuffer);
                }
            }
            // Both branches below assign this variable. What is returned is either what getDefs
            // gives on the loaded branch or the freshly built table.
            global::com.lornetro.x3.comm.protocol.defs.CDefsNodes cDefsNodes = null;
            // This check runs after the wait loop, so a caller that waited for another holder of
            // the locker tests the loaded flag only after that holder has released it. When the
            // check is true, no node is created or added, and the existing table from getDefs is
            // returned.
            if (global::com.lornetro.x3.comm.protocol.defs.CDefsNodes.isLoaded()) {
                if (aTracer.traceLevelFilter(9)) {
                    global::com.lornetro.tracecli.CTraceBuffer existsBuffer = aTracer.popTraceBuffer();
                    existsBuffer.appendMethodName("makeDefs");
                    existsBuffer.append(" ALREADY EXISTS");
                    existsBuffer.appendDescr("nbDefs", global::com.lornetro.x3.comm.protocol.defs.CDefsNodes.getNbDefs());
                    aTracer.trace(global::ikvm.@internal.ClassLiteral<global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory>.Value, 9, existsBuffer);
                    aTracer.pushTraceBuffer(existsBuffer);
                }
                cDefsNodes = global::com.lornetro.x3.comm.protocol.defs.CDefsNodes.getDefs();
            }
            else {
                // On the build branch, the START trace, the optional preparation of unmarshalling
                // functions, the construction of the table, the 68 registrations and the END trace
                // run in that order.
                if (aTracer.traceLevelFilter(9)) {
                    global::com.lornetro.tracecli.CTraceBuffer startBuffer = aTracer.popTraceBuffer();
                    startBuffer.appendMethodName("makeDefs");
                    startBuffer.append(" START");
                    aTracer.trace(global::ikvm.@internal.ClassLiteral<global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory>.Value, 9, startBuffer);
                    aTracer.pushTraceBuffer(startBuffer);
                }
                // Runs before any findUnMarshFunc call below, so every lookup by name happens
                // after prepareDefs has had its chance to set up the functions. When
                // CDefsUnMarshFuncs already reports loaded, preparation is skipped and the lookups
                // use what is already there.
                if (!global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.isLoaded()) global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.prepareDefs(aTracer);
                // Starts the table that the addNodeDefinition calls below fill and that this
                // method returns on the build branch. The tracer is handed to it here.
                cDefsNodes = new global::com.lornetro.x3.comm.protocol.defs.CDefsNodes(aTracer);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // Every entry follows the same shape. First a CDefNode is constructed from a
                // six-character code string, a short mnemonic, a category ('Req', 'Cli', 'Prot',
                // 'Win' or '?'), a group such as 'I-Interactiv', the result of findUnMarshFunc for
                // a function name, and a final string. Then the server and client descriptions are
                // set, extends are optionally added, and the node is registered. The single
                // cDefNode variable is reassigned for each entry, so each block must reach
                // addNodeDefinition before the next constructor call replaces the reference.
                global::com.lornetro.x3.comm.protocol.defs.CDefNode cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E1E00", "NDGIST", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivatm"), "Adxcpl_gotoField");
                // Every entry sets the server-side text first and the client-side text second.
                // Several entries pass an empty string for one of them, and that empty text is
                // passed through like any other.
                cDefNode.setServDescr("mode edition champ/cellule tableau");
                cDefNode.setCliDescr("Positionnement interface en mode edition champ/cellule tableau       ID cible (6 octets structures)");
                // Registration comes after both descriptions are set, so the node is complete when
                // it is handed over. Moving a setter after this call would depend on
                // addNodeDefinition keeping a reference to this same object, which this method
                // does not establish.
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E1F00", "NDCHGR", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivub1"), "Adxcpl_setState");
                cDefNode.setServDescr("Activation champ/cellule tableau");
                cDefNode.setCliDescr("Activation / desactivation champ/cellule tableau       ID cible (6 octets structures)       status 1 octet");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E4300", "NDCHFM", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivst1"), "Adxcpl_setFormat");
                cDefNode.setServDescr("Mise a jour Format champ/cellule tableau");
                cDefNode.setCliDescr("Mise a jour Format champ/cellule tableau");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("114300", "NDCHCR", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivub1"), "Adxcpl_setColor");
                cDefNode.setServDescr("Modification couleur champ/cellule tableau");
                cDefNode.setCliDescr("Modification couleur champ/cellule tableau");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("114600", "NDCHVL", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivrs1"), "Adxcpl_setValue");
                cDefNode.setServDescr("Mise a jour valeur champ/cellule tableau");
                cDefNode.setCliDescr("Mise a jour valeur champ/cellule tableau");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0157", "NDOWIN", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivst3"), "Adxcpl_OpenWin");
                cDefNode.setServDescr("Ouverture fenêtre");
                cDefNode.setCliDescr("Ouverture fenêtre (Fille - Independante - Selection - Formule)");
                // addDefinitionExtend takes a name and a description string and is called between
                // the description setters and registration. Entries that need no extend, like the
                // ones above, skip it, and a few entries call it twice, for example NDRESULT and
                // NDEXECI.
                cDefNode.addDefinitionExtend("textutf8", "contexte applicatif");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // 'Cli' is another category string. Entries of this category are built with
                // exactly the same steps as 'Req' ones, so the category changes only the value
                // handed to the CDefNode constructor.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("111200", "NDINED", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xtvust"), "Window_Window_ModeEditorL4GOn");
                cDefNode.setServDescr("Mode editeur de traitement(s) Lornetro");
                cDefNode.setCliDescr("Positionne l'interface en mode Editeur de traitement(s) Lornetro");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E015E", "NDOMNCO", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsroos"), "MenuDyn_New");
                cDefNode.setServDescr("Definition elements menu Contextuel");
                cDefNode.setCliDescr("Definition elements  menu Contextuel");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E4000", "NDACTOP", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xtvulb"), "Activation_Action");
                cDefNode.setServDescr("Activation /Desactivation  action");
                // An empty client description is passed here. The setter is still called, so this
                // entry goes through the same sequence of calls as every other entry.
                cDefNode.setCliDescr("");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0103", "NDOFENH", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xtvst1"), "Help_Direct");
                cDefNode.setServDescr("Demande affichage aide ");
                cDefNode.setCliDescr("Affichage aide");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0162", "NDOMENA", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xtvst1"), "MenuHTML_MenuHTML_GotoMenu");
                cDefNode.setServDescr("Affichage page HTML Menu/Profil");
                cDefNode.setCliDescr("Affichage page HTML Menu/Profil       Nom (ptr sur chaine)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // This entry uses the 'Prot' category with a regular function name, while later
                // 'Prot' entries use FVNULL. The category string and the unmarshalling choice are
                // therefore set independently for each entry.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("110500", "ND_INT", "Prot", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xndatm"), "Window_ArretUrgent");
                cDefNode.setServDescr("Arrêt session si le client le reclame");
                cDefNode.setCliDescr("Arrêt session si le client le reclame");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E1500", "ND_CLT", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvub1"), "InitApp_Close");
                cDefNode.setServDescr("Fin de session");
                cDefNode.setCliDescr("Fin de session");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E1900", "ND_REB", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsrreb"), "InitApp_Reboot");
                cDefNode.setServDescr("Fermeture session courante et redemarrage");
                cDefNode.setCliDescr("Comme la saisie des infos de connexion ne se fait pas dans la \"session\", ce neoud \"Fermeture session courante et redemarrage\" est traite comme ND_CLT : \"Fin de session\"");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E1A00", "ND_NAP", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xtvst1"), "InitApp_NewSession");
                cDefNode.setServDescr("Ouverture session secondaire");
                cDefNode.setCliDescr("Ouverture session secondaire");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // '?' is passed as the category here and for a few other entries, and it is a
                // plain string like the other categories. The extend value 'null' is a four-letter
                // string literal, not a null reference. The same holds for the 'null' final
                // arguments of the extension entries further down.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120600", "NDGTDT", "?", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvatm"), "Mail_SaisieMessage");
                cDefNode.setServDescr("Saisie d'un mail");
                cDefNode.setCliDescr("Saisie d'un mail");
                cDefNode.addDefinitionExtend("properties", "null");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120700", "NDGTIM", "?", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvatm"), "Printer_DefinePrinter");
                cDefNode.setServDescr("Selection/definition configuration imprimante");
                cDefNode.setCliDescr("Selection/definition configuration imprimante");
                cDefNode.addDefinitionExtend("properties", "null");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120A00", "ND_LIM", "?", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvatm"), "Printer_ListPrinters");
                cDefNode.setServDescr("Liste des imprimantes visible par le client");
                cDefNode.setCliDescr("Non envoye au serveur Web (session AdxTyp entre 9 et 18)");
                cDefNode.addDefinitionExtend("properties", "null");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120800", "ND_OCX", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvatm"), "Printer_ListPrinters");
                cDefNode.setServDescr("Appel composant OCX");
                cDefNode.setCliDescr("Appel  composant OCX");
                cDefNode.addDefinitionExtend("properties", "methode et parametre");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120900", "ND_IHM", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvatm"), "Ilog_New");
                cDefNode.setServDescr("Appel composant Ilog");
                cDefNode.setCliDescr("Appel  composant Ilog");
                cDefNode.addDefinitionExtend("properties", "Action et parametres");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120B00", "ND_GFD", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvatm"), "GetUI_Call");
                cDefNode.setServDescr("Interrogation configuration client");
                cDefNode.setCliDescr("Interrogation configuration client");
                cDefNode.addDefinitionExtend("properties", "Listes des identifiants des information a retourner.");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120C00", "ND_SLF", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvatm"), "CallUI_Call");
                cDefNode.setServDescr("Demande services au client");
                cDefNode.setCliDescr("Demande  services au client");
                cDefNode.addDefinitionExtend("properties", "ID du services et params");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // 'FVNULL' is looked up by name just like the other function names, and whatever
                // findUnMarshFunc returns for it goes to the constructor. It is used by this
                // entry, every E-Extension and X-ToX3Imp entry, the DUMMY entry and NDSYSTEM.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0101", "NDDEB", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "Window_Mother");
                cDefNode.setServDescr("Ouverture fenêtre mere");
                cDefNode.setCliDescr("Ce noeud de demande d'uverture de la fenêtre mere n'apparait qu'une fois au demarrage de la session.");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E1400", "ND_CLF", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivatm"), "Adxcpl_CloseWin");
                cDefNode.setServDescr("Fermeture d'une fenêtre");
                cDefNode.setCliDescr("");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E3C00", "NDACTOBJ", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xidub1"), "Adxcpl_displayWin");
                cDefNode.setServDescr("Affichage d'une fenêtre");
                cDefNode.setCliDescr("Affichage d'une fenêtre");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E4700", "NDCOPMENU", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xtvtub"), "Splash_LicenceDisplay");
                cDefNode.setServDescr("Affichage infos licence");
                cDefNode.setCliDescr("Affichage infos licence");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E3300", "NDCTIT", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivst1"), "Adxcpl_setLabel");
                cDefNode.setServDescr("Mise a jour label");
                cDefNode.setCliDescr("Mise a jour label d'un objet modelise       ID cible (6 octets structures)       Valeur (Ptr sur chaine U)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E4400", "NDDSLB", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivub1"), "Combo_rmItemMenLoc");
                cDefNode.setServDescr("Suppression element dans liste deroulante");
                cDefNode.setCliDescr("Suppression element dans liste deroulante (champ ou cellule)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // This entry and the next share the function name 'xivin2' and the group, and
                // differ in code, mnemonic, final string and descriptions. Each entry that names a
                // function gets whatever findUnMarshFunc returns for that name, so names such as
                // 'xivatm' and 'xivub1' are shared by many entries.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0B00", "NDINSLI", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivin2"), "Adxcpl_addGridLines");
                cDefNode.setServDescr("Ajout lignes dans tableau");
                cDefNode.setCliDescr("Ajout lignes dans tableau");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0A00", "NDSUPLI", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivin2"), "Adxcpl_delGridLines");
                cDefNode.setServDescr("Suppression lignes dans tableau");
                cDefNode.setCliDescr("Suppression lignes dans tableau");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E2600", "NDAFTB", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivubi"), "Grid_setRedraw");
                cDefNode.setServDescr("Activation/Desactivation  mode affichage tableau");
                cDefNode.setCliDescr("Activation/Desactivation  mode affichage tableau");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E012A", "NDOCAR", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivuky"), "LeftList_NewFormat");
                cDefNode.setServDescr("Mise a jour Label/Format colonnes Liste simple et arbre");
                cDefNode.setCliDescr("Mise a jour Label/Format colonnes Liste simple et arbre");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E012B", "NDOLAR", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsrola"), "LeftList_AddLine");
                cDefNode.setServDescr("Ajout  ligne dans liste simple et arbre");
                cDefNode.setCliDescr("Ajout ligne dans liste simple et arbre       ID cible (6 octets structures)       Cle (Ptr sur buffer)       Cle du pere (Ptr sur buffer)       Rang ligne       Type (branche feuille)       Texte (Ptr sur chaine U)       Numero image1       Numero image 2       Enreg. (Ptr sur buffer)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // 'Win' is used as the category only here and for the status-bar entry further on.
                // Both go through the same construct, describe and register steps as the other
                // entries.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("111800", "NDPKAR", "Win", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivatm"), "LeftList_Picking");
                cDefNode.setServDescr("Requête de picking sur liste  simple ou arbre");
                cDefNode.setCliDescr("Requête de picking sur liste simple ou arbre       ID cible (6 octets structures)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E2D00", "NDRZAR", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivatm"), "LeftList_DeleteAllLine");
                cDefNode.setServDescr("Suppression de toute les lignes dans liste simple ou arbre");
                cDefNode.setCliDescr("Suppression de toute les lignes dans liste simple ou arbre       ID cible (6 octets structures)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E2400", "ND_DCL", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivatm"), "LeftList_NewRequete");
                cDefNode.setServDescr("Debut de chargement liste simple ou arbre");
                cDefNode.setCliDescr("Debut de chargement liste simple ou arbre       ID cible (6 octets structures)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("111000", "ND_ICL", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xidatm"), "LeftList_SynchroRequete");
                cDefNode.setServDescr("Interrogation chargement liste ");
                cDefNode.setCliDescr("Inetrrogation chargement liste simple ou arbre       ID cible (6 octets structures)   Doir retourner une reponse synchrone oui/non");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E2500", "ND_FCL", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivatm"), "LeftList_CloseReq");
                cDefNode.setServDescr("Fin de chargement liste");
                cDefNode.setCliDescr("Fin de chargement liste simple ou arbre       ID cible (6 octets structures)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E2E00", "NDGLAR", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivkey"), "LeftList_SelectLine");
                cDefNode.setServDescr("Selection ligne dans liste simple ou arbre");
                cDefNode.setCliDescr("Selection ligne dans liste simple ou arbre       ID cible (6 octets structures)       Enreg. (Ptr sur buffer)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E3100", "NDULAR", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivkey"), "LeftList_DeselectLine");
                cDefNode.setServDescr("Deselection ligne dans liste simple ou arbre");
                cDefNode.setCliDescr("Deselection ligne dans liste simple ou arbre       ID cible (6 octets structures)       Enreg. (Ptr sur buffer)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0C00", "NDSATAN", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivatm"), "Adxcpl_gotoCellCommand");
                cDefNode.setServDescr("Positionnement en mode commande dans cellule tableau");
                cDefNode.setCliDescr("Positionnement en mode commande dans cellule tableau       ID cible (6 octets structures)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0128", "NDOFLD", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsrfld"), "Formule_AddField");
                cDefNode.setServDescr("Editeur de formule");
                cDefNode.setCliDescr("Ajout informations dans les arbres de l'editeur de Formules");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0147", "NDOTXSC", "Win", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivbis2i"), "Status_ChangeStatus");
                cDefNode.setServDescr("Changement element dans barre de statut ");
                cDefNode.setCliDescr("Changement element dans barre de statut");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120100", "NDOUVIMP", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsr_oi"), "Impression_ChargeReport");
                cDefNode.setServDescr("Soumission d'une demande d'edition");
                cDefNode.setCliDescr("Soumission d'une demande d'edition a transformer en flux XML report pour previsualisation");
                // Extend names differ between entries ('properties', 'properties2', 'property2',
                // 'textutf8', 'resu_old', 'param_tbl', 'short_tbl', 'resu_old_tbl'). Each is
                // passed exactly as written, so its spelling matters to any code that reads
                // extends by name.
                cDefNode.addDefinitionExtend("properties2", "null");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120500", "NDOMSG", "?", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsr_oi"), "Mail_NewMessage");
                cDefNode.setServDescr("Envoi mail");
                cDefNode.setCliDescr("Envoi mail");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // Four consecutive entries use the 'E-Extension' group, the 'Prot' category, the
                // FVNULL function and the string 'null' as the last argument. They differ only in
                // code, mnemonic and the two descriptions.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120000", "NDIMPR", "Prot", "E-Extension", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "null");
                cDefNode.setServDescr("Extension 1");
                cDefNode.setCliDescr("ce n'est pas un noeud !");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("110000", "ND_CMVD", "Prot", "E-Extension", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "null");
                cDefNode.setServDescr("Extension 1");
                cDefNode.setCliDescr("ce n'est pas un noeud !");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0000", "NDEXT", "Prot", "E-Extension", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "null");
                cDefNode.setServDescr("Extension 1");
                cDefNode.setCliDescr("C'est un \"sub-node\" traite par le niveau \"protocole\".");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0100", "NDOPEN", "Prot", "E-Extension", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "null");
                cDefNode.setServDescr("Extension 2");
                cDefNode.setCliDescr("C'est un \"sub-node\" traite par le niveau \"protocole\".");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // This entry and the next share every argument except the code and the mnemonic,
                // so the final string cannot identify a single entry. The code string, by
                // contrast, is different in each of the 68 entries.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0161", "NDOMNBO", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsroom"), "menu_New");
                cDefNode.setServDescr("Stockage parametres d'element de menu ");
                cDefNode.setCliDescr("Stockage parametres d'element de menu");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0160", "NDOMNAO", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsroom"), "menu_New");
                cDefNode.setServDescr("Stockage parametres d'element de menu ");
                cDefNode.setCliDescr("Stockage parametres d'element de menu");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0108", "NDOBOXI", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsrmsg"), "MessageBox_Create");
                cDefNode.setServDescr("Creation boite de message");
                cDefNode.setCliDescr("Creation boite de message INFORMATION & ERREUR       Message (Ptr sur chaine U)       Titre (Ptr sur chaine U)       Type de boite       Combinaison boutons       Bouton par defaut       Mode exclusif (Modal)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E2200", "NDCTSU", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xtvus2"), "Control_DefineType");
                cDefNode.setServDescr("Definition  type de contrôle specifique");
                cDefNode.setCliDescr("Definition                                              type de contrôle specifique");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120200", "ND_IMF", "Cli", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvub1"), "null");
                cDefNode.setServDescr("Fermeture Imprimante.");
                cDefNode.setCliDescr("Fermeture Imprimante envoyee au serveur X3Imp.exe");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // The 'S-DefineScreen' group appears in three consecutive entries. The two list
                // entries use the '?' category and the dialog entry uses 'Req'.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0121", "NDOLST", "?", "S-DefineScreen", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsr_od"), "ListView_New");
                cDefNode.setServDescr("Definition d'une listview");
                cDefNode.setCliDescr("Ouverture Liste");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0122", "NDOCLS", "?", "S-DefineScreen", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivuky"), "ListViewCol_New");
                cDefNode.setServDescr("Definition d'une colonne dans une listview");
                cDefNode.setCliDescr("Ouv. Colonne de Liste .");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E0106", "NDODIAG", "Req", "S-DefineScreen", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsr_of"), "Window_Dialog");
                cDefNode.setServDescr("Ouverture Boite de Dialogue.");
                cDefNode.setCliDescr("Creation d'un dialogue. Permet de definir une fenêtre modale.   Reçu sur selection");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E010A", "NDOBOXE", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("tsrmsg"), "MessageBox_Create");
                cDefNode.setServDescr("Creation boite de message");
                cDefNode.setCliDescr("Creation boite de message INFORMATION & ERREUR");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // The 'FFFFFF' code entry uses 'Prot' and FVNULL. Like the others, it is
                // registered through addNodeDefinition with no special handling in this method.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("FFFFFF", "DUMMY", "Prot", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "dummy");
                cDefNode.setServDescr("noeud bidon");
                cDefNode.setCliDescr("Noeud bidon destine a bypasser les neouds toujours envoyes par le moteur");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // Two extends are added to this node before it is registered, first resu_old and
                // then param_tbl. The NDEXECI entry at the end does the same with short_tbl and
                // resu_old_tbl.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("130100", "NDRESULT", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("spgmresult"), "dummy");
                cDefNode.setServDescr("retour d'appel de sous pro");
                cDefNode.setCliDescr("A la fin de l'execution d'un sous programme ou d'une fonction, le moteur retourne un noeud de NDRESULT contenant les conditions d'execution le resultat et les parametre modifies.");
                cDefNode.addDefinitionExtend("resu_old", "resultat fonction");
                cDefNode.addDefinitionExtend("param_tbl", "parametres modifies");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("114700", "NDCHVB", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivatm"), "Adxcpl_setValue");
                cDefNode.setServDescr("");
                cDefNode.setCliDescr("Mise a jour valeur champ/cellule tableau a partir d'un resu blob reçu dans l'extend resu");
                cDefNode.addDefinitionExtend("resu_old", "resu clob ou blob");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // The 'X-ToX3Imp' group has three entries. Each uses FVNULL and 'dummy' as its
                // last string, and their categories are 'Prot', 'Cli' and 'Prot' in that order.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("126300", "ND_IMC", "Prot", "X-ToX3Imp", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "dummy");
                cDefNode.setServDescr("Fermeture dialogue avec X3Imp");
                cDefNode.setCliDescr("Fermeture du dialogue envoyee au serveur X3Imp.exe (avant close socket)");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("0E3400", "NDCSTL ", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xivst1"), "Adxcpl_setStyle");
                cDefNode.setServDescr("Changement de style");
                cDefNode.setCliDescr("");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("127B00", "ND_IMSTATE", "Cli", "X-ToX3Imp", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "dummy");
                cDefNode.setServDescr("Demane l'etat d'une impression a X3Imp");
                cDefNode.setCliDescr("");
                cDefNode.addDefinitionExtend("property2", "id de l'impression");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("127C00", "ND_IMRESULT", "Prot", "X-ToX3Imp", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "dummy");
                cDefNode.setServDescr("Demane le resultat d'une impression a X3Imp");
                cDefNode.setCliDescr("");
                cDefNode.addDefinitionExtend("property2", "id de l'impression");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("110A00", "NDSYSTEM", "Prot", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("FVNULL"), "dummy");
                cDefNode.setServDescr("Lancement sdfsq");
                cDefNode.setCliDescr("retourne le numero du port ouvert");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("120D00", "ND_ASK", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("xnvatm"), "AskUi_Call");
                cDefNode.setServDescr("Demande services interactif au client");
                cDefNode.setCliDescr("attend une reponse synchrone");
                cDefNode.addDefinitionExtend("properties", "ID du services et params");
                cDefsNodes.addNodeDefinition(cDefNode);
                global::com.lornetro.x3.comm.protocol.defs.CDefNode.kv();
                // This is the last registration in the build branch. A new entry must be added
                // before the END trace for the size that trace logs to include it.
                cDefNode = new global::com.lornetro.x3.comm.protocol.defs.CDefNode("110B00", "NDEXECI", "Req", "I-Interactiv", global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc("ACKB"), "dummy");
                cDefNode.setServDescr("Execute une methode  macro d'une instance");
                cDefNode.setCliDescr("Attend une reponse synchrone");
                cDefNode.addDefinitionExtend("short_tbl", "definitions");
                cDefNode.addDefinitionExtend("resu_old_tbl", "valeurs");
                cDefsNodes.addNodeDefinition(cDefNode);
                // Logs cDefsNodes.size() after the 68 addNodeDefinition calls. The number logged
                // is whatever the table reports, which is 68 only if each call adds exactly one
                // entry.
                if (aTracer.traceLevelFilter(9)) {
                    global::com.lornetro.tracecli.CTraceBuffer endBuffer = aTracer.popTraceBuffer();
                    endBuffer.appendMethodName("makeDefs");
                    endBuffer.append(" END");
                    endBuffer.appendDescr("nbDefs", cDefsNodes.size());
                    aTracer.trace(global::ikvm.@internal.ClassLiteral<global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory>.Value, 9, endBuffer);
                    aTracer.pushTraceBuffer(endBuffer);
                }
            }
            // Both branches reach this call, so the locker is released whether the table was
            // reused or built. The bool that unlockfactory returns is not checked.
            global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory.unlockfactory(aTracer, global::java.lang.Thread.currentThread());
            // On the loaded branch this is the object from getDefs, and on the build branch it is
            // the new table. This method keeps no other reference to it.
            return cDefsNodes;
        }
        
        /// <summary>
        /// Forwards to the shared locker with the calling thread, which makeDefs takes from
        /// Thread.currentThread. makeDefs treats a false result as the cue to start waiting.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(32)]
        internal static bool lockfactory(global::com.lornetro.tracecli.ITracer aTracer, global::java.lang.Thread aCurrentThread) {
            return global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory.sLocker.@lock(aTracer, aCurrentThread);
        }
        
        /// <summary>
        /// Reads the locker's state without changing it. makeDefs polls it in its wait loop.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(24)]
        internal static bool isFactoryLocked() {
            return global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory.sLocker.isLocked();
        }
        
        /// <summary>
        /// Sleeps for the given number of milliseconds. Any exception that maps to
        /// java.lang.Exception, an interrupted sleep included, is caught and dropped, so the caller
        /// simply returns early. Anything that does not map is rethrown.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 12, 162, 254, 69, 227, 61, 194})]
        private static void tempo(long aNbMillisecs) {
            try {
                global::java.lang.Thread.sleep(aNbMillisecs);
            } catch (global::System.Exception ex) {
                // MapException converts the caught runtime exception to its Java form. A null
                // result means it is not a java.lang.Exception, and the bare throw then rethrows
                // the original exception with its stack trace intact.
                global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
            }
        }
        
        /// <summary>
        /// Forwards to the shared locker with the thread that is releasing. makeDefs passes the
        /// current thread, which is the same one it passed to lockfactory.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(40)]
        internal static bool unlockfactory(global::com.lornetro.tracecli.ITracer aTracer, global::java.lang.Thread aCurrentThread) {
            return global::com.lornetro.x3.comm.protocol.defs.CDefsNodesFactory.sLocker.unlock(aTracer, aCurrentThread);
        }
        
        /// <summary>
        /// Instances carry no state; all behaviour is in the static members.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(11)]
        public CDefsNodesFactory()  {
        }
    }
}
