/*
 * Gives one entry point to an FTP session by pairing a remote side (Remote) with a local side
 * (Local) and reporting results to registered listeners. For remote operations, each method packs
 * its arguments into a Vector in a fixed order and passes it to Remote.start under a command key
 * such as "connect&login" or "getFile&list". Local operations call Local directly, and the "List"
 * variants then publish a fresh local listing through sendLocalList. Status text, file lists and
 * bean properties go out through three listener Vectors and a PropertyChangeSupport, and incoming
 * command events are handed to a CommandInterpreter. Most methods use rProtocol and lProtocol
 * without a null check, so they rely on the constructor having created both.
 */
namespace com.lornetro.trace.ftp.protocol;

[global::System.Serializable]
public class FTPProtocol : global::java.lang.Object, com.lornetro.trace.ftp.@event.CommandListener, global::java.io.Serializable.__Interface
{
    /// <summary>
    /// Version stamp that Java serialization uses to match stored state with this class shape.
    /// </summary>
    private const long serialVersionUID = 4050205249656928053L;
    /// <summary>
    /// Pass REMOTE or LOCAL as the bool remote argument of the methods that serve both sides: true
    /// sends a command key to Remote, false calls Local directly.
    /// </summary>
    public const bool REMOTE = true;
    public const bool LOCAL = false;
    /// <summary>
    /// Type names offered to callers; setType passes whatever string it receives to Remote and
    /// never compares it with these two.
    /// </summary>
    public const string ASCII = "ASCII";
    public const string BINARY = "BINARY";
    /// <summary>
    /// The three collaborators are marked non-serialized; the constructor creates them, and each is
    /// given this instance as its constructor argument.
    /// </summary>
    [global::System.NonSerialized]
    private Local lProtocol;
    [global::System.NonSerialized]
    private Remote rProtocol;
    [global::System.NonSerialized]
    private CommandInterpreter commandInterpreter;
    /// <summary>
    /// The default host is a single space. setSocksProxyHost trims before storing, and each setter
    /// sends the current host and port pair to Remote together; "1080" is the usual SOCKS port.
    /// </summary>
    private string socksProxyHost = " ";
    private string socksProxyPort = "1080";
    /// <summary>
    /// Listener lists are plain Vectors: add appends and remove takes out only the first matching
    /// element, so a listener registered twice receives each event twice.
    /// </summary>
    [global::System.NonSerialized]
    private global::java.util.Vector statusListener = new global::java.util.Vector();
    [global::System.NonSerialized]
    private global::java.util.Vector localFileListListener = new global::java.util.Vector();
    [global::System.NonSerialized]
    private global::java.util.Vector remoteFileListListener = new global::java.util.Vector();
    /// <summary>
    /// Holds the last text passed to sendMessage; getStatus returns it, and it is null until the
    /// first message is sent.
    /// </summary>
    private string gk;
    [global::System.NonSerialized]
    protected internal global::java.beans.PropertyChangeSupport propertyChange;
    /// <summary>
    /// These values are only stored, returned and announced through property change events; no code
    /// in this class reads them to drive a transfer.
    /// </summary>
    private int fieldTimeout = 50000;
    private bool fieldRestartable = false;
    private int fieldBytesRead = 0;
    private int fieldBytesWrite = 0;
    private int fieldRestartCounter = 0;
    private int fieldRestartCount = 5;
    private int fieldBufferSize = 1024;
    /// <summary>
    /// Changed through setBusy; login refuses to run while this is true.
    /// </summary>
    private bool busy = false;
    private string name = "";
    /// <summary>
    /// The streamed flags and the two streams are plain holders: setInpStream and setOutStream
    /// reject null, but the getters return null until a stream has been set.
    /// </summary>
    private bool streamedInput = false;
    private bool streamedOutput = false;
    private global::java.io.InputStream inpStream = null;
    private global::java.io.OutputStream outStream = null;

    /// <summary>
    /// Remote is built and its no-argument start is called first; Local and the CommandInterpreter
    /// are created afterwards, so they are still null while that start call runs.
    /// </summary>
    public FTPProtocol()
    {
        rProtocol = getRemoteProtocol();
        rProtocol.start();
        lProtocol = getLocalProtocol();
        commandInterpreter = getCommandInterpreter();
    }

    /// <summary>
    /// Calls Remote.abort directly instead of passing a command key through start.
    /// </summary>
    public virtual void abort()
    {
        rProtocol.abort();
    }
    /// <summary>
    /// With remote true, the name goes to Remote as a one-element vector under "changeDir";
    /// locally, Local.changeDir is called and no listing is published. A null name first sends a
    /// status message to status listeners and then throws.
    /// </summary>
    public virtual void changeDir(string newName, bool remote)
    {
        if (newName != null)
        {
            if (remote)
            {
                var v = new global::java.util.Vector();
                v.addElement(newName);
                rProtocol.start("changeDir", v);
            }
            else
                lProtocol.changeDir(newName);
        }
        else
        {
            sendMessage("Trying to change directory without specifying the name \n");
            throw new global::java.lang.IllegalArgumentException("Directory name not specified in change directory");
        }
    }
    /// <summary>
    /// Works like changeDir, but the remote key is "changeDir&amp;list", and locally the new
    /// listing is published with Local.getCurrentDir as the directory.
    /// </summary>
    public virtual void changeDirList(string newName, bool remote)
    {
        if (newName != null)
        {
            if (remote)
            {
                var v = new global::java.util.Vector();
                v.addElement(newName);
                rProtocol.start("changeDir&list", v);
            }
            else
            {
                lProtocol.changeDir(newName);
                sendLocalList(lProtocol.fileList(), lProtocol.getCurrentDir());
            }
        }
        else
        {
            sendMessage("Trying to change directory without specifying the name \n");
            throw new global::java.lang.IllegalArgumentException("Directory name not specified in change directory");
        }
    }
    /// <summary>
    /// The host is trimmed before it reaches Remote, but neither value is stored in socksProxyHost
    /// or socksProxyPort, so their getters keep returning what the setters last stored.
    /// </summary>
    public virtual void configureSocks(string hostName, string port)
    {
        if (hostName != null && port != null)
        {
            rProtocol.configureSocks(global::java.lang.String.instancehelper_trim(hostName), port);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Either hostname or port is null in configure socks");
        }
    }
    /// <summary>
    /// Only the host is checked; a null port is still placed in the vector as the second element.
    /// The one-argument overload below supplies "21", the standard FTP control port.
    /// </summary>
    public virtual void connect(string hostName, string port)
    {
        if (hostName != null)
        {
            var vector = new global::java.util.Vector();
            vector.addElement(hostName);
            vector.addElement(port);
            rProtocol.start("connect", vector);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Hostname is null in connect");
        }
    }
    /// <summary>
    /// The vector order is host, port, user, password, and all four must be non-null.
    /// </summary>
    public virtual void connectLogin(string hostName, string port, string user, string pwd)
    {
        if (hostName != null && port != null && user != null && pwd != null)
        {
            var vector = new global::java.util.Vector();
            vector.addElement(hostName);
            vector.addElement(port);
            vector.addElement(user);
            vector.addElement(pwd);
            rProtocol.start("connect&login", vector);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Hostname, username or password is null in connect and login");
        }
    }
    public virtual void deleteFile(string fileName, bool remote)
    {
        if (fileName != null)
        {
            if (remote)
            {
                var v = new global::java.util.Vector();
                v.addElement(fileName);
                rProtocol.start("deleteFile", v);
            }
            else
                lProtocol.deleteFile(fileName);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Filename is null in delete File");
        }
    }
    /// <summary>
    /// Remotely, the caller's own vector is handed to Remote, so its elements must be name strings.
    /// Locally, each element is cast to string and deleted in index order, and one listing is sent
    /// after the loop; if a deletion throws, the remaining names are skipped and no listing is
    /// sent.
    /// </summary>
    public virtual void deleteFileList(global::java.util.Vector fileNames, bool remote)
    {
        if (fileNames != null)
        {
            if (remote)
            {
                rProtocol.start("deleteFile&list", fileNames);
            }
            else
            {
                var i = 0;
                while (true)
                {
                    if (i >= fileNames.size())
                    {
                        break;
                    }

                    lProtocol.deleteFile((string)fileNames.elementAt(i));
                    i++;
                }

                sendLocalList(lProtocol.fileList(), lProtocol.getLocalCurrentDir());
            }
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Filename is null in delete File");
        }
    }
    /// <summary>
    /// After start returns, this class itself sends remote list listeners an empty vector with an
    /// empty directory name.
    /// </summary>
    public virtual void disconnect()
    {
        rProtocol.start("disconnect", new global::java.util.Vector());
        sendRemoteList(new global::java.util.Vector(), "");
    }
    /// <summary>
    /// In the local branch, the vector returned by Local.fileList is discarded; getLocalFileList is
    /// read instead, with getLocalCurrentDir as the directory, whereas list(bool) sends
    /// Local.fileList's own result with getCurrentDir.
    /// </summary>
    public virtual void fileList(bool remote)
    {
        if (remote)
        {
            rProtocol.start("list", new global::java.util.Vector());
        }
        else
        {
            lProtocol.fileList();
            sendLocalList(lProtocol.getLocalFileList(), lProtocol.getLocalCurrentDir());
        }
    }
    /// <summary>
    /// Both branches read a value that Remote or Local already holds; no command is sent.
    /// </summary>
    public virtual string getCurrentDir(bool remote)
    {
        if (remote)
        {
            return rProtocol.getRemoteCurrentDir();
        }

        return lProtocol.getCurrentDir();
    }
    /// <summary>
    /// Uses the same name for the remote file and the local target; see getFile(string, string).
    /// </summary>
    public virtual void getFile(string fileName)
    {
        getFile(fileName, fileName);
    }
    /// <summary>
    /// Hands the caller's vector to Remote under "getFile", while the two-name overload uses
    /// "lGetFile" with a two-element vector.
    /// </summary>
    public virtual void getFile(global::java.util.Vector fileNames)
    {
        if (fileNames != null)
        {
            rProtocol.start("getFile", fileNames);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Vector which contains file names is null in get file");
        }
    }
    public virtual void getFileList(global::java.util.Vector fileNames)
    {
        if (fileNames != null)
        {
            rProtocol.start("getFile&list", fileNames);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Vector which contains file names is null in get file");
        }
    }
    /// <summary>
    /// The key is "getStatus"; the text stored by sendMessage is read through getStatus(), a
    /// different method.
    /// </summary>
    public virtual void status()
    {
        rProtocol.start("getStatus", new global::java.util.Vector());
    }
    /// <summary>
    /// A null name, a null password or busy being true all raise the same IllegalArgumentException,
    /// so the exception does not show which condition failed.
    /// </summary>
    public virtual void login(string userName, string passwd)
    {
        if (userName != null && passwd != null && !busy)
        {
            var v = new global::java.util.Vector();
            v.addElement(userName);
            v.addElement(passwd);
            rProtocol.start("login", v);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("User name or passwd is null in login");
        }
    }
    /// <summary>
    /// The remote key is "makeDir&amp;list"; locally the directory is created and the new listing
    /// is sent with getLocalCurrentDir.
    /// </summary>
    public virtual void makeDirList(string dirName, bool remote)
    {
        if (dirName != null)
        {
            if (remote)
            {
                var vector = new global::java.util.Vector();
                vector.addElement(dirName);
                rProtocol.start("makeDir&list", vector);
            }
            else
            {
                lProtocol.makeDir(dirName);
                sendLocalList(lProtocol.fileList(), lProtocol.getLocalCurrentDir());
            }
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Directory name not specified in make directory");
        }
    }
    /// <summary>
    /// Unlike makeDirList, the local branch sends no listing after creating the directory.
    /// </summary>
    public virtual void makeDir(string dirName, bool remote)
    {
        if (dirName != null)
        {
            if (remote)
            {
                var vector = new global::java.util.Vector();
                vector.addElement(dirName);
                rProtocol.start("makeDir", vector);
            }
            else
                lProtocol.makeDir(dirName);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Directory name not specified in make directory");
        }
    }
    public virtual void putFile(string fileName)
    {
        putFile(fileName, fileName);
    }
    /// <summary>
    /// The caller's vector goes to Remote unchanged under "putFile&amp;list".
    /// </summary>
    public virtual void putFileList(global::java.util.Vector fileNames)
    {
        if (fileNames != null)
        {
            rProtocol.start("putFile&list", fileNames);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("No name specified in put file");
        }
    }
    /// <summary>
    /// The local branch calls Local.deleteDir; no listing follows.
    /// </summary>
    public virtual void removeDir(string dirName, bool remote)
    {
        if (dirName != null)
        {
            if (remote)
            {
                var vector = new global::java.util.Vector();
                vector.addElement(dirName);
                rProtocol.start("removeDir", vector);
            }
            else
                lProtocol.deleteDir(dirName);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Directory name is null in remove directory");
        }
    }
    /// <summary>
    /// Remotely, the raw entries, brackets included, go to Remote under "remove&amp;list". Locally,
    /// an entry wrapped in square brackets names a directory: "[docs]" has length 6, so
    /// substring(1, 5) gives "docs", which goes to deleteDir. Anything else, such as "notes.txt" or
    /// "[a", goes to deleteFile, and one listing is sent after all entries.
    /// </summary>
    public virtual void removeList(global::java.util.Vector dirNames, bool remote)
    {
        if (dirNames != null)
        {
            if (remote)
            {
                rProtocol.start("remove&list", dirNames);
            }
            else
            {
                for (var i = 0; i < dirNames.size(); i++)
                {
                    var entry = (string)dirNames.elementAt(i);
                    if (global::java.lang.String.instancehelper_startsWith(entry, "[") && global::java.lang.String.instancehelper_endsWith(entry, "]"))
                    {
                        entry = global::java.lang.String.instancehelper_substring(entry, 1, global::java.lang.String.instancehelper_length(entry) - 1);
                        lProtocol.deleteDir(entry);
                    }
                    else
                        lProtocol.deleteFile(entry);
                }

                sendLocalList(lProtocol.fileList(), lProtocol.getLocalCurrentDir());
            }
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Directory name is null in remove directory");
        }
    }
    /// <summary>
    /// The vector order is old name, then new name; the local branch renames without publishing a
    /// listing.
    /// </summary>
    public virtual void rename(string oldName, string newName, bool remote)
    {
        if (oldName != null && newName != null)
        {
            if (remote)
            {
                var vector = new global::java.util.Vector();
                vector.addElement(oldName);
                vector.addElement(newName);
                rProtocol.start("rename", vector);
            }
            else
                lProtocol.rename(oldName, newName);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Either oldname or new name is null in rename file");
        }
    }
    /// <summary>
    /// The remote key is "rename&amp;list"; locally the listing is sent after the rename succeeds.
    /// </summary>
    public virtual void renameList(string oldName, string newName, bool remote)
    {
        if (oldName != null && newName != null)
        {
            if (remote)
            {
                var vector = new global::java.util.Vector();
                vector.addElement(oldName);
                vector.addElement(newName);
                rProtocol.start("rename&list", vector);
            }
            else
            {
                lProtocol.rename(oldName, newName);
                sendLocalList(lProtocol.fileList(), lProtocol.getLocalCurrentDir());
            }
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Either oldname or new name is null in rename file");
        }
    }
    /// <summary>
    /// Only null is rejected; any other text reaches Remote under "setType".
    /// </summary>
    public virtual void setType(string newType)
    {
        if (newType != null)
        {
            var vector = new global::java.util.Vector();
            vector.addElement(newType);
            rProtocol.start("setType", vector);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Type is null in set type");
        }
    }
    /// <summary>
    /// Each lazy getter creates its collaborator only when the field is null, so later calls return
    /// the same instance. This one is protected and virtual, so a subclass override decides which
    /// Remote the constructor receives and starts.
    /// </summary>
    protected internal virtual Remote getRemoteProtocol()
    {
        if (rProtocol == null)
        {
            rProtocol = new Remote(this);
        }

        return rProtocol;
    }
    private Local getLocalProtocol()
    {
        if (lProtocol == null)
        {
            lProtocol = new Local(this);
        }

        return lProtocol;
    }
    private CommandInterpreter getCommandInterpreter()
    {
        if (commandInterpreter == null)
        {
            commandInterpreter = new CommandInterpreter(this);
        }

        return commandInterpreter;
    }
    /// <summary>
    /// The listener vector is cloned before the loop, so a listener that registers or removes
    /// listeners during its callback only affects later events. All listeners share one event
    /// object, and an exception from one stops delivery to the rest and propagates to the caller.
    /// </summary>
    internal virtual void sendLocalList(global::java.util.Vector fileList, string currentDir)
    {
        var listEvent = new com.lornetro.trace.ftp.@event.LocalFileListEvent(this, fileList, currentDir);
        var listeners = (global::java.util.Vector)localFileListListener.clone();
        for (var i = 0; i < listeners.size(); i++)
        {
            var listener = (com.lornetro.trace.ftp.@event.LocalFileListListener)listeners.elementAt(i);
            listener.localFileListReceived(listEvent);
        }
    }
    /// <summary>
    /// Created on first use with this instance as the event source.
    /// </summary>
    protected internal virtual global::java.beans.PropertyChangeSupport getPropertyChange()
    {
        if (propertyChange == null)
        {
            propertyChange = new global::java.beans.PropertyChangeSupport(this);
        }

        return propertyChange;
    }
    /// <summary>
    /// The text is stored in gk before listeners are notified, so getStatus already returns it from
    /// inside a listener callback.
    /// </summary>
    internal virtual void sendMessage(string message)
    {
        gk = message;
        var statusEvent = new com.lornetro.trace.ftp.@event.StatusEvent(this, message);
        var listeners = (global::java.util.Vector)statusListener.clone();
        for (var i = 0; i < listeners.size(); i++)
        {
            var listener = (com.lornetro.trace.ftp.@event.StatusListener)listeners.elementAt(i);
            listener.statusReceived(statusEvent);
        }
    }
    /// <summary>
    /// Follows the same clone-then-deliver rules as sendLocalList, using RemoteFileListEvent and
    /// the remote listener list.
    /// </summary>
    internal virtual void sendRemoteList(global::java.util.Vector fileInfo, string currentDir)
    {
        var listEvent = new com.lornetro.trace.ftp.@event.RemoteFileListEvent(this, fileInfo, currentDir);
        var listeners = (global::java.util.Vector)remoteFileListListener.clone();
        for (var i = 0; i < listeners.size(); i++)
        {
            var listener = (com.lornetro.trace.ftp.@event.RemoteFileListListener)listeners.elementAt(i);
            listener.remoteFileListReceived(listEvent);
        }
    }
    /// <summary>
    /// The vector order is remote name, then local name; only the remote name is checked, so a null
    /// local name still goes to Remote under "lGetFile".
    /// </summary>
    public virtual void getFile(string fileName, string localFileName)
    {
        if (fileName != null)
        {
            var vector = new global::java.util.Vector();
            vector.addElement(fileName);
            vector.addElement(localFileName);
            rProtocol.start("lGetFile", vector);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException(" File Name is null in get file");
        }
    }
    /// <summary>
    /// The vector order is local name, then remote name, under "rPutFile"; only the first name is
    /// checked.
    /// </summary>
    public virtual void putFile(string fileName, string remoteFileName)
    {
        if (fileName != null)
        {
            var vector = new global::java.util.Vector();
            vector.addElement(fileName);
            vector.addElement(remoteFileName);
            rProtocol.start("rPutFile", vector);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("No name specified in put file");
        }
    }
    /// <summary>
    /// PropertyChangeSupport skips notification when the old and new values are equal and non-null,
    /// so a setter called with an unchanged value notifies nobody.
    /// </summary>
    public virtual void firePropertyChange(string propertyName, object oldValue, object newValue)
    {
        getPropertyChange().firePropertyChange(propertyName, oldValue, newValue);
    }
    /// <summary>
    /// After appending, the current local listing is pushed through sendLocalList, which reaches
    /// every registered local listener, not only the new one.
    /// </summary>
    public virtual void addLocalFileListListener(com.lornetro.trace.ftp.@event.LocalFileListListener listener)
    {
        localFileListListener.addElement(listener);
        var local = getLocalProtocol();
        sendLocalList(local.getLocalFileList(), local.getCurrentDir());
    }
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public virtual void addPropertyChangeListener(global::java.beans.PropertyChangeListener listener)
    {
        getPropertyChange().addPropertyChangeListener(listener);
    }
    /// <summary>
    /// Unlike the local variant, nothing is sent on registration; the listener hears nothing until
    /// the next remote list event.
    /// </summary>
    public virtual void addRemoteFileListListener(com.lornetro.trace.ftp.@event.RemoteFileListListener listener)
    {
        remoteFileListListener.addElement(listener);
    }
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public virtual void addStatusListener(com.lornetro.trace.ftp.@event.StatusListener listener)
    {
        statusListener.addElement(listener);
    }
    /// <summary>
    /// Entry point for CommandListener events: non-null events go to the CommandInterpreter created
    /// in the constructor, and null throws.
    /// </summary>
    public virtual void commandPerformed(com.lornetro.trace.ftp.@event.CommandEvent cevent)
    {
        if (cevent != null)
        {
            commandInterpreter.interpretCommand(cevent);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Command Events is null in CommandPerformed");
        }
    }
    /// <summary>
    /// Defaults the port to "21" and otherwise behaves like connect(string, string).
    /// </summary>
    public virtual void connect(string hostName)
    {
        connect(hostName, "21");
    }
    /// <summary>
    /// Defaults the port to "21"; the four-argument overload checks for null values.
    /// </summary>
    public virtual void connectLogin(string hostName, string user, string pwd)
    {
        connectLogin(hostName, "21", user, pwd);
    }
    /// <summary>
    /// The remote branch uses the "deleteFile" key with the whole vector; the local branch deletes
    /// each element but, unlike deleteFileList, sends no listing.
    /// </summary>
    public virtual void deleteFile(global::java.util.Vector fileNames, bool remote)
    {
        if (fileNames != null)
        {
            if (remote)
            {
                rProtocol.start("deleteFile", fileNames);
            }
            else
            {
                for (var i = 0; i < fileNames.size(); i++)
                {
                    lProtocol.deleteFile((string)fileNames.elementAt(i));
                }
            }
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Filename is null in delete File");
        }
    }
    /// <summary>
    /// Wraps a single name for the "deleteFile&amp;list" key remotely; locally it deletes and then
    /// publishes the listing.
    /// </summary>
    public virtual void deleteFileList(string fileName, bool remote)
    {
        if (fileName != null)
        {
            if (remote)
            {
                var v = new global::java.util.Vector();
                v.addElement(fileName);
                rProtocol.start("deleteFile&list", v);
            }
            else
            {
                lProtocol.deleteFile(fileName);
                sendLocalList(lProtocol.fileList(), lProtocol.getLocalCurrentDir());
            }
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Filename is null in delete File");
        }
    }
    /// <summary>
    /// Each echo method passes a fixed selector to Remote.echoOn or Remote.echoOff (99, 0, 1 or 2);
    /// what each selector controls is decided inside Remote.
    /// </summary>
    public virtual void echoOn()
    {
        rProtocol.echoOn(99);
    }
    public virtual void echoCmdOn()
    {
        rProtocol.echoOn(0);
    }
    public virtual void echoErrOn()
    {
        rProtocol.echoOn(1);
    }
    public virtual void echoInfoOn()
    {
        rProtocol.echoOn(2);
    }
    public virtual void echoOff()
    {
        rProtocol.echoOff(99);
    }
    public virtual void echoCmdOff()
    {
        rProtocol.echoOff(0);
    }
    public virtual void echoErrOff()
    {
        rProtocol.echoOff(1);
    }
    public virtual void echoInfoOff()
    {
        rProtocol.echoOff(2);
    }
    public virtual int getBufferSize()
    {
        return fieldBufferSize;
    }
    /// <summary>
    /// Exposes the flag that setBusy changes and login checks.
    /// </summary>
    protected internal virtual bool getBusy()
    {
        return busy;
    }
    public virtual int getBytesRead()
    {
        return fieldBytesRead;
    }
    public virtual int getBytesWrite()
    {
        return fieldBytesWrite;
    }
    /// <summary>
    /// Wraps one name in a new vector under the same "getFile&amp;list" key that the Vector
    /// overload uses.
    /// </summary>
    public virtual void getFileList(string fileName)
    {
        var vector = new global::java.util.Vector();
        vector.addElement(fileName);
        if (fileName != null)
        {
            rProtocol.start("getFile&list", vector);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("File Name is null in get file");
        }
    }
    public virtual global::java.io.InputStream getInpStream()
    {
        return inpStream;
    }
    /// <summary>
    /// Reads Local's current directory directly; unlike getLocalFileList, it does not go through
    /// the lazy getter.
    /// </summary>
    public virtual string getLocalDir()
    {
        return lProtocol.getCurrentDir();
    }
    public virtual global::java.util.Vector getLocalFileList()
    {
        return getLocalProtocol().getLocalFileList();
    }
    public virtual string getName()
    {
        return name;
    }
    public virtual global::java.io.OutputStream getOutStream()
    {
        return outStream;
    }
    public virtual string getPortString()
    {
        return rProtocol.getPortString();
    }
    public virtual string getRemoteDir()
    {
        return rProtocol.getRemoteCurrentDir();
    }
    /// <summary>
    /// When Remote's list is empty, a "list" command is started first and the list is then read
    /// again, so the result is whatever Remote holds at that moment and may still be empty.
    /// </summary>
    public virtual global::java.util.Vector getRemoteFileList()
    {
        if (rProtocol.getRemoteFileList().size() == 0)
        {
            rProtocol.start("list", new global::java.util.Vector());
        }

        return rProtocol.getRemoteFileList();
    }
    /// <summary>
    /// Reads the value Remote holds; system() is the method that sends the "system" command.
    /// </summary>
    public virtual string getRemoteOperatingSystem()
    {
        return rProtocol.getSystem();
    }
    public virtual bool getRestartable()
    {
        return fieldRestartable;
    }
    public virtual int getRestartCount()
    {
        return fieldRestartCount;
    }
    public virtual int getRestartCounter()
    {
        return fieldRestartCounter;
    }
    public virtual string getSocksProxyHost()
    {
        return socksProxyHost;
    }
    public virtual string getSocksProxyPort()
    {
        return socksProxyPort;
    }
    public virtual string getStatus()
    {
        return gk;
    }
    public virtual int getTimeout()
    {
        return fieldTimeout;
    }
    public virtual string getType()
    {
        return rProtocol.getType();
    }
    public virtual bool isStreamedInput()
    {
        return streamedInput;
    }
    public virtual bool isStreamedOutput()
    {
        return streamedOutput;
    }
    /// <summary>
    /// Locally, the vector returned by Local.fileList is sent with getCurrentDir; remotely, "list"
    /// is started with an empty argument vector.
    /// </summary>
    public virtual void list(bool remote)
    {
        if (remote)
        {
            rProtocol.start("list", new global::java.util.Vector());
        }
        else
        {
            sendLocalList(lProtocol.fileList(), lProtocol.getCurrentDir());
        }
    }
    /// <summary>
    /// Sends the "passive" key with an empty argument vector.
    /// </summary>
    public virtual void passiveServer()
    {
        rProtocol.start("passive", new global::java.util.Vector());
    }
    public virtual void putFile(global::java.util.Vector fileNames)
    {
        if (fileNames != null)
        {
            rProtocol.start("putFile", fileNames);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("No name specified in put file");
        }
    }
    public virtual void putFileList(string fileName)
    {
        if (fileName != null)
        {
            var vector = new global::java.util.Vector();
            vector.addElement(fileName);
            rProtocol.start("putFile&list", vector);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("No name specified in put file");
        }
    }
    /// <summary>
    /// A null parameter is rejected before any vector is built; otherwise the raw text goes to
    /// Remote under "quote".
    /// </summary>
    public virtual void quote(string param)
    {
        if (param == null)
        {
            throw new global::java.lang.IllegalArgumentException("NULL parameter for QUOTE command");
        }

        var vector = new global::java.util.Vector();
        vector.addElement(param);
        rProtocol.start("quote", vector);
    }
    /// <summary>
    /// Applies the same bracket rule as removeList(Vector) to one name: "[tmp]" is removed as
    /// directory "tmp", and a plain name is deleted as a file.
    /// </summary>
    public virtual void removeList(string dirName, bool remote)
    {
        if (dirName != null)
        {
            if (remote)
            {
                var vector = new global::java.util.Vector();
                vector.addElement(dirName);
                rProtocol.start("remove&list", vector);
            }
            else
            {
                if (global::java.lang.String.instancehelper_startsWith(dirName, "[") && global::java.lang.String.instancehelper_endsWith(dirName, "]"))
                {
                    dirName = global::java.lang.String.instancehelper_substring(dirName, 1, global::java.lang.String.instancehelper_length(dirName) - 1);
                    lProtocol.deleteDir(dirName);
                }
                else
                    lProtocol.deleteFile(dirName);

                sendLocalList(lProtocol.fileList(), lProtocol.getLocalCurrentDir());
            }
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("Directory name is null in remove directory");
        }
    }
    /// <summary>
    /// This method, the other remove methods, addPropertyChangeListener and addStatusListener are
    /// synchronized on this instance; the add methods for local and remote list listeners are not.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public virtual void removeLocalFileListListener(com.lornetro.trace.ftp.@event.LocalFileListListener listener)
    {
        localFileListListener.removeElement(listener);
    }
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public virtual void removePropertyChangeListener(global::java.beans.PropertyChangeListener listener)
    {
        getPropertyChange().removePropertyChangeListener(listener);
    }
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public virtual void removeRemoteFileListListener(com.lornetro.trace.ftp.@event.RemoteFileListListener listener)
    {
        remoteFileListListener.removeElement(listener);
    }
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public virtual void removeStatusListener(com.lornetro.trace.ftp.@event.StatusListener listener)
    {
        statusListener.removeElement(listener);
    }
    /// <summary>
    /// Any int, including zero or a negative value, is stored and announced without checks.
    /// </summary>
    public virtual void setBufferSize(int bufferSize)
    {
        var oldValue = fieldBufferSize;
        fieldBufferSize = bufferSize;
        firePropertyChange("bufferSize", new global::java.lang.Integer(oldValue), new global::java.lang.Integer(bufferSize));
    }
    /// <summary>
    /// Synchronized on this instance; changing the value fires a "busy" property change.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    internal virtual void setBusy(bool busy)
    {
        var oldValue = this.busy;
        this.busy = busy;
        firePropertyChange("busy", new global::java.lang.Boolean(oldValue), new global::java.lang.Boolean(busy));
    }
    protected internal virtual void setBytesRead(int bytesRead)
    {
        var oldValue = fieldBytesRead;
        fieldBytesRead = bytesRead;
        firePropertyChange("bytesRead", new global::java.lang.Integer(oldValue), new global::java.lang.Integer(bytesRead));
    }
    protected internal virtual void setBytesWrite(int bytesWrite)
    {
        var oldValue = fieldBytesWrite;
        fieldBytesWrite = bytesWrite;
        firePropertyChange("bytesWrite", new global::java.lang.Integer(oldValue), new global::java.lang.Integer(bytesWrite));
    }
    /// <summary>
    /// A null stream is rejected, and the previous stream stays in place.
    /// </summary>
    public virtual void setInpStream(global::java.io.InputStream @in)
    {
        if (@in == null)
        {
            throw new global::java.lang.IllegalArgumentException("InputStream is null");
        }

        inpStream = @in;
    }
    public virtual void setName(string newValue)
    {
        name = newValue;
    }
    public virtual void setOutStream(global::java.io.OutputStream @out)
    {
        if (@out == null)
        {
            throw new global::java.lang.IllegalArgumentException("OutputStream is null");
        }

        outStream = @out;
    }
    public virtual void setPortString(string port)
    {
        rProtocol.setPortString(port);
    }
    protected internal virtual void setRestartable(bool restartable)
    {
        var oldValue = fieldRestartable;
        fieldRestartable = restartable;
        firePropertyChange("restartable", new global::java.lang.Boolean(oldValue), new global::java.lang.Boolean(restartable));
    }
    public virtual void setRestartCount(int restartCount)
    {
        var oldValue = fieldRestartCount;
        fieldRestartCount = restartCount;
        firePropertyChange("restartCount", new global::java.lang.Integer(oldValue), new global::java.lang.Integer(restartCount));
    }
    protected internal virtual void setRestartCounter(int counter)
    {
        var oldValue = fieldRestartCounter;
        fieldRestartCounter = counter;
        firePropertyChange("restartCounter", new global::java.lang.Integer(oldValue), new global::java.lang.Integer(counter));
    }
    /// <summary>
    /// The host is trimmed and stored, then Remote is reconfigured with the stored port, so
    /// changing both host and port calls configureSocks on Remote twice.
    /// </summary>
    public virtual void setSocksProxyHost(string socksProxyHost)
    {
        if (socksProxyHost != null)
        {
            this.socksProxyHost = global::java.lang.String.instancehelper_trim(socksProxyHost);
            rProtocol.configureSocks(this.socksProxyHost, socksProxyPort);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("SocksProxyhost is null in set socks proxy host");
        }
    }
    /// <summary>
    /// Unlike the host, the port is stored without trimming before Remote is reconfigured with the
    /// stored host.
    /// </summary>
    public virtual void setSocksProxyPort(string socksProxyPort)
    {
        if (socksProxyPort != null)
        {
            this.socksProxyPort = socksProxyPort;
            rProtocol.configureSocks(socksProxyHost, this.socksProxyPort);
        }
        else
        {
            throw new global::java.lang.IllegalArgumentException("SocksProxyPort is null in setSocksProxyPort");
        }
    }
    public virtual void setStreamedInput(bool @in)
    {
        streamedInput = @in;
    }
    public virtual void setStreamedOutput(bool @out)
    {
        streamedOutput = @out;
    }
    public virtual void setTimeout(int timeout)
    {
        var oldValue = fieldTimeout;
        fieldTimeout = timeout;
        firePropertyChange("timeout", new global::java.lang.Integer(oldValue), new global::java.lang.Integer(timeout));
    }
    /// <summary>
    /// Null is rejected; otherwise the text goes to Remote under "site".
    /// </summary>
    public virtual void site(string s)
    {
        if (s == null)
        {
            throw new global::java.lang.IllegalArgumentException("NULL parameter for QUOTE command");
        }

        var vector = new global::java.util.Vector();
        vector.addElement(s);
        rProtocol.start("site", vector);
    }
    /// <summary>
    /// Sends "system" with an empty vector; getRemoteOperatingSystem reads Remote.getSystem
    /// separately.
    /// </summary>
    public virtual void system()
    {
        rProtocol.start("system", new global::java.util.Vector());
    }
}
