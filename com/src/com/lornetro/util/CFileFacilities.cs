/*
 * Static helpers for reading, writing, listing, deleting and time-stamping files through java.io
 * classes called from C#. Each path-string overload wraps its path in a java.io.File and forwards
 * to the File overload that does the work. Most failures are rethrown as CFacilitiesException with
 * a numeric code: 101 to 110 for single-file work and 201 for folder walks. Each folder operation
 * builds a CFileFilter only when its filter string is non-empty, then hands it to one private
 * walker that the flat and recursive variants share. Text overloads that take no charset read
 * sCurrentCharset at call time, so changing that static field changes the default for every later
 * call.
 */
using System;
namespace com.lornetro.util{
public class CFileFacilities : java.lang.Object{
public CFileFacilities(){
}
/// <summary>
/// ENCODING_UNICODE and ENCODING_UNICODE_LE hold the same charset name, so either one selects
/// little-endian UTF-16.
/// </summary>
public const string ENCODING_US_ASCII = "US-ASCII", ENCODING_UTF_8 = "UTF-8", ENCODING_ISO_8859_1 = "ISO-8859-1", ENCODING_UNICODE = "UTF-16LE", ENCODING_UNICODE_BE = "UTF-16BE", ENCODING_UNICODE_LE = "UTF-16LE";
/// <summary>
/// Mutable and shared process-wide; read on each call by the overloads that take no charset.
/// appendFileDataString ignores it and always uses UTF-8.
/// </summary>
public static string sCurrentCharset = ENCODING_UTF_8;
const string ID_OF_LINE_SEPARATOR = "line.separator";
/// <summary>
/// Bytes of the platform line separator, encoded with the JVM default charset once at class load;
/// appendFileData writes them after every chunk it appends.
/// </summary>
static readonly byte[] LINE_SEPARATOR = java.lang.String.instancehelper_getBytes(java.lang.System.getProperty(ID_OF_LINE_SEPARATOR));
public static string getFileDataString(string aFilePath)
{
return getFileDataString((new java.io.File(aFilePath)));
}
public static java.io.FileInputStream getFileInputStream(string aFilePath)
{
return getFileInputStream((new java.io.File(aFilePath)));
}
public static java.io.FileOutputStream getFileOutputStream(string aFilePath)
{
return getFileOutputStream((new java.io.File(aFilePath)));
}
public static byte[] getFileData(string aFilePath)
{
return getFileData((new java.io.File(aFilePath)));
}
public static bool isFolderExist(string aFolderPath)
{
return isFolderExist((new java.io.File(aFolderPath)));
}
public static java.util.ArrayList setFilesLastModified(string aFolderPath, long aTimeStamp)
{
return setFilesLastModified((new java.io.File(aFolderPath)), null, aTimeStamp, null);
}
public static java.util.ArrayList setFilesLastModified(string aFolderPath, string aFileFilter, long aTimeStamp)
{
return setFilesLastModified((new java.io.File(aFolderPath)), aFileFilter, aTimeStamp, null);
}
public static java.util.ArrayList setFilesLastModifiedRecursive(string aFolderPath, long aTimeStamp)
{
return setFilesLastModifiedRecursive((new java.io.File(aFolderPath)), null, aTimeStamp, null);
}
public static java.util.ArrayList setFilesLastModifiedRecursive(string aFolderPath, string aFileFilter, long aTimeStamp)
{
return setFilesLastModifiedRecursive((new java.io.File(aFolderPath)), aFileFilter, aTimeStamp, null);
}
public static java.util.ArrayList listFiles(string aFolderPath)
{
return listFiles((new java.io.File(aFolderPath)), null, null);
}
public static java.util.ArrayList listFiles(string aFolderPath, string aFileFilter)
{
return listFiles((new java.io.File(aFolderPath)), aFileFilter, null);
}
public static java.util.ArrayList listFilesRecursive(string aFolderPath)
{
return listFilesRecursive((new java.io.File(aFolderPath)), null, null);
}
public static java.util.ArrayList listFilesRecursive(string aFolderPath, string aFileFilter)
{
return listFilesRecursive((new java.io.File(aFolderPath)), aFileFilter, null);
}
public static java.util.ArrayList delFiles(string aFolderPath)
{
return delFiles((new java.io.File(aFolderPath)), null, null);
}
public static java.util.ArrayList delFilesRecursive(string aFolderPath)
{
return delFilesRecursive((new java.io.File(aFolderPath)), null, null);
}
public static java.util.ArrayList delFiles(string aFolderPath, string aFileFilter)
{
return delFiles((new java.io.File(aFolderPath)), aFileFilter, null);
}
public static java.util.ArrayList delFilesRecursive(string aFolderPath, string aFileFilter)
{
return delFilesRecursive((new java.io.File(aFolderPath)), aFileFilter, null);
}
/// <summary>
/// Forwards to isFileExist, so it also returns true for an existing folder.
/// </summary>
public static bool isFileExisterExist(string aFilePath)
{
return isFileExist((new java.io.File(aFilePath)));
}
public static java.util.ArrayList listFiles(string aFolderPath, string aFileFilter, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
return listFiles((new java.io.File(aFolderPath)), aFileFilter, aDisplay);
}
public static java.util.ArrayList listFilesRecursive(string aFolderPath, string aFileFilter, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
return listFilesRecursive((new java.io.File(aFolderPath)), aFileFilter, aDisplay);
}
public static java.util.ArrayList listFolders(string aFolderPath)
{
return listFolders((new java.io.File(aFolderPath)));
}
public static bool setFileLastModified(string aFilePath, long aTimeStamp)
{
return setFileLastModified((new java.io.File(aFilePath)), aTimeStamp);
}
public static java.util.ArrayList setFilesLastModified(string aFolderPath, string aFileFilter, long aTimeStamp, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
return setFilesLastModified((new java.io.File(aFolderPath)), aFileFilter, aTimeStamp, aDisplay);
}
public static java.util.ArrayList setFilesLastModifiedRecursive(string aFolderPath, string aFileFilter, long aTimeStamp, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
return setFilesLastModifiedRecursive((new java.io.File(aFolderPath)), aFileFilter, aTimeStamp, aDisplay);
}
public static void putFileData(string aFilePath, byte[] aBuffer)
{
putFileData((new java.io.File(aFilePath)), aBuffer);
}
public static void putFileData(string aFilePath, char[] aBuffer)
{
putFileData((new java.io.File(aFilePath)), aBuffer);
}
public static void putFileData(string aFilePath, char[] aBuffer, string aCharset)
{
putFileData((new java.io.File(aFilePath)), aBuffer, aCharset);
}
public static void putFileData(string aFilePath, string aBuffer, string aCharset)
{
putFileData((new java.io.File(aFilePath)), aBuffer, aCharset);
}
public static string tailFileDataString(string aFilePath, int aSize)
{
return tailFileDataString((new java.io.File(aFilePath)), aSize, sCurrentCharset);
}
public static string tailFileDataString(string aFilePath, int aSize, string aCharset)
{
return tailFileDataString((new java.io.File(aFilePath)), aSize, aCharset);
}
public static string tailFileDataString(java.io.File aFileIn, int aSize)
{
return tailFileDataString(aFileIn, aSize, sCurrentCharset);
}
public static byte[] tailFileData(string aFilePath, int aSize)
{
return tailFileData((new java.io.File(aFilePath)), aSize);
}
/// <summary>
/// Forces creation, so an existing file is deleted and recreated empty; the result is still false
/// in that case because createEmptyFile reports only its first createNewFile attempt.
/// </summary>
public static bool createNewEmptyFile(java.io.File aFileOut)
{
return createEmptyFile(aFileOut, true);
}
public static void writeInFile(java.io.File aFileOut, string aBuffer)
{
writeInFile(aFileOut, aBuffer, sCurrentCharset);
}
public static void appendFileData(string aFilePath, byte[] aBuffer)
{
appendFileData((new java.io.File(aFilePath)), aBuffer);
}
/// <summary>
/// Encodes with UTF-8 regardless of sCurrentCharset, and each call adds a line separator after the
/// text.
/// </summary>
internal static void appendFileDataString(java.io.File aFileOut, string aBuffer)
{
appendFileDataString(aFileOut, aBuffer, ENCODING_UTF_8);
}
internal static void appendFileDataString(string aFilePath, string aBuffer)
{
appendFileDataString((new java.io.File(aFilePath)), aBuffer, ENCODING_UTF_8);
}
/// <summary>
/// The builder capacity is both lengths plus one for a possible separator. Example with "/" as
/// separator: "dir" and "a.txt" give "dir/a.txt", and "dir/" with "a.txt" gives the same result,
/// with no doubled separator.
/// </summary>
public static string calcFilePath(string aPath, string aFileName)
{
java.lang.StringBuilder vStr = new java.lang.StringBuilder(java.lang.String.instancehelper_length(aPath) + java.lang.String.instancehelper_length(aFileName) + 1);
vStr.append(aPath);
if(!java.lang.String.instancehelper_endsWith(aPath, java.io.File.separator))
vStr.append(java.io.File.separator);
vStr.append(aFileName);
return vStr.toString();
}
/// <summary>
/// Truncates the file to zero bytes in place, keeping the file itself; "rw" mode creates the file
/// if it is missing. The sync forces the truncation to the device before close. Any failure is
/// reported as code 104.
/// </summary>
public static void cleanFile(java.io.File aFileOut)
{
try{
java.io.RandomAccessFile vFile = new java.io.RandomAccessFile(aFileOut, "rw");
vFile.setLength(0L);
vFile.getFD().sync();
vFile.close();
}catch(global::System.Exception _ex){
throw new com.lornetro.util.CFacilitiesException(104, java.lang.Throwable.instancehelper_getLocalizedMessage(_ex));
}
}
/// <summary>
/// Copies in 4096-byte chunks and returns the byte total that available() reported right after
/// opening; the loop stops once that many bytes have been copied. Any failure is reported as code
/// 109.
/// </summary>
public static int copyFileData(java.io.File aFileIn, java.io.File aFileOut)
{
int vRetour = 0;
try{
java.io.FileInputStream vFileIn = getFileInputStream(aFileIn);
if(aFileOut.exists())
{
aFileOut.delete();
}
java.io.FileOutputStream vFileOut = getFileOutputStream(aFileOut);
vRetour = vFileIn.available();
int vByteNb = 4096, vReadByte = 0, vReadByteSize = 0;
byte[] vReadBytes = new byte[vByteNb];
while(vReadByte < vRetour)
{
vReadByteSize = vFileIn.read(vReadBytes, 0, vByteNb);
// Only the count actually read is written, so a short final read is not padded with stale buffer
// bytes.
vFileOut.write(vReadBytes, 0, vReadByteSize);
vReadByte += vReadByteSize;
}
vFileOut.close();
vFileIn.close();
}catch(global::System.Exception _ex){
throw new com.lornetro.util.CFacilitiesException(109, java.lang.Throwable.instancehelper_getMessage(_ex));
}
return vRetour;
}
/// <summary>
/// The File overload already throws code 106; this catch wraps that exception again, so its
/// toString text ends up inside the new message.
/// </summary>
public static long getFileSize(string aFileName)
{
try{
return getFileSize((new java.io.File(aFileName)));
}catch(global::System.Exception _ex){
throw new com.lornetro.util.CFacilitiesException(106, java.lang.Throwable.instancehelper_toString(_ex));
}
}
/// <summary>
/// A position of -1 makes the ranged writeInFile append at the current end of the file.
/// </summary>
public static void writeInFile(java.io.File aFileOut, byte[] aBuffer)
{
writeInFile(aFileOut, -1L, aBuffer);
}
/// <summary>
/// Deletes the non-folder entries returned by the filtered listing and returns the files whose
/// deletion failed. When recursing, it descends into each listed subfolder first. The subfolder
/// itself is deleted only if nothing beneath it failed and no filter is set, so a filtered run
/// empties matches but keeps folders. The top folder is never deleted.
/// </summary>
private static java.util.ArrayList delFilesRecursive(java.io.File aFolderPath, bool aRecursive, global::com.lornetro.util.CFileFilter aFileFilter)
{
int vRecursif = aRecursive == true?1:0;
try{
java.util.ArrayList vFiles = new java.util.ArrayList();
// java.io.File.listFiles returns null when the path is not a readable folder; the Length access
// then fails and is reported as code 201.
java.io.File[] vTabFile = aFolderPath.listFiles(aFileFilter);
int vTabSize = vTabFile.Length;
for(int vIndex = 0; vIndex < vTabSize; vIndex++)
{
if(!vTabFile[vIndex].isDirectory())
{
// delFile also returns false on a SecurityException, so such files land in the failure list
// instead of aborting the walk.
if(!delFile(vTabFile[vIndex]))
vFiles.add(vTabFile[vIndex]);
}else{
if(vRecursif != 0)
{
java.util.ArrayList vErrorFiles = delFilesRecursive(vTabFile[vIndex], vRecursif != 0, aFileFilter);
// A failure anywhere below keeps this subfolder and passes those failures up to the caller.
if(vErrorFiles.size() > 0)
{
vFiles.addAll(vErrorFiles);
}else{
if(aFileFilter == null)
{
if(!delFile(vTabFile[vIndex]))
vFiles.add(vTabFile[vIndex]);
}
}
}
}
}
return vFiles;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(201, java.lang.Throwable.instancehelper_toString(vErr));
}
}
/// <summary>
/// Works on the top level only. A null or empty filter string means no filter, so every non-folder
/// entry is a deletion candidate.
/// </summary>
public static java.util.ArrayList delFiles(java.io.File aFile, string aFileFilter, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
global::com.lornetro.util.CFileFilter vFileFilter = null;
if((aFileFilter != null) && (java.lang.String.instancehelper_length(aFileFilter) > 0))
vFileFilter = new com.lornetro.util.CFileFilter(aFileFilter, aDisplay);
return delFilesRecursive(aFile, false, vFileFilter);
}
public static java.util.ArrayList delFiles(java.io.File aFile, string aFileFilter)
{
return delFiles(aFile, aFileFilter, null);
}
/// <summary>
/// Recursive variant: with no filter, each subfolder emptied without failures is removed as well,
/// but aFile itself is kept.
/// </summary>
public static java.util.ArrayList delFilesRecursive(java.io.File aFile, string aFileFilter, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
global::com.lornetro.util.CFileFilter vFileFilter = null;
if((aFileFilter != null) && (java.lang.String.instancehelper_length(aFileFilter) > 0))
vFileFilter = new com.lornetro.util.CFileFilter(aFileFilter, aDisplay);
return delFilesRecursive(aFile, true, vFileFilter);
}
/// <summary>
/// Sizes the array from available() and fills it with one read call; errors are reported as code
/// 103.
/// </summary>
public static byte[] getFileData(java.io.File aFileIn)
{
try{
java.io.FileInputStream vFileIn = getFileInputStream(aFileIn);
byte[] vData = new byte[vFileIn.available()];
vFileIn.read(vData);
vFileIn.close();
return vData;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(103, java.lang.Throwable.instancehelper_getMessage(vErr));
}
}
/// <summary>
/// Reads up to aSize bytes from aOffset, clamped to the end of the file. Example: for a 100-byte
/// file, offset 90 and size 20, the remaining count is 10, so a 10-byte array is returned. Offset
/// 100 gives an empty array, and offset 101 throws.
/// </summary>
public static byte[] getFileData(java.io.File aFileIn, int aOffset, int aSize)
{
try{
java.io.RandomAccessFile vFile = new java.io.RandomAccessFile(aFileIn, "r");
// The long file length is narrowed to an int through Long.intValue before the offset checks.
int vTotalAvailable = new java.lang.Long(vFile.length()).intValue();
if(aOffset > vTotalAvailable)
{
java.lang.Exception vEx = new java.lang.Exception(new java.lang.StringBuilder().append("not enought data : aOffset=[").append(aOffset).append(']').append(" > TotalAvailable=[").append(vTotalAvailable).append(']').toString());
throw vEx;
}
vTotalAvailable -= aOffset;
if(vTotalAvailable < aSize)
aSize = vTotalAvailable;
byte[] vData = new byte[aSize];
if(aOffset > 0)
{
vFile.seek(aOffset);
}
vFile.read(vData);
vFile.close();
return vData;
}catch(global::System.Exception vErr){
string vMessage = java.lang.Throwable.instancehelper_getMessage(vErr);
// Some exceptions carry no message, so the exception class name becomes the text of code 103
// instead.
if(vMessage == null){
vMessage = java.lang.Object.instancehelper_getClass(vErr).getName();
}
throw new com.lornetro.util.CFacilitiesException(103, vMessage);
}
}
public static byte[] getFileData(string aFilePath, int aOffset, int aSize)
{
return getFileData((new java.io.File(aFilePath)), aOffset, aSize);
}
/// <summary>
/// A CFacilitiesException from getFileData is rethrown unchanged and keeps code 103. Other errors,
/// such as an unknown charset name, become code 110.
/// </summary>
public static string getFileDataString(java.io.File aFileIn, int aOffset, int aSize, string aCharset)
{
try{
return java.lang.String.newhelper(getFileData(aFileIn, aOffset, aSize), aCharset);
}catch(com.lornetro.util.CFacilitiesException){
throw;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(110, java.lang.Throwable.instancehelper_toString(vErr));
}
}
public static string getFileDataString(java.io.File aFileIn)
{
return getFileDataString(aFileIn, sCurrentCharset);
}
public static string getFileDataString(java.io.File aFileIn, int aOffset, int aSize)
{
return getFileDataString(aFileIn, aOffset, aSize, sCurrentCharset);
}
public static string getFileDataString(string aFilePath, int aOffset, int aSize)
{
return getFileDataString((new java.io.File(aFilePath)), aOffset, aSize);
}
/// <summary>
/// Reads the whole stream through CXRsrcTextUnicodeReader.readAll with the given charset and
/// returns its content. Open errors keep code 102 and any other error becomes 110.
/// </summary>
public static string getFileDataString(java.io.File aFileIn, string aCharset)
{
try{
return com.lornetro.util.rsrc.CXRsrcTextUnicodeReader.readAll(getFileInputStream(aFileIn), aCharset, null).getContent();
}catch(com.lornetro.util.CFacilitiesException){
throw;
}catch(global::System.Exception vEx){
throw new com.lornetro.util.CFacilitiesException(110, java.lang.Throwable.instancehelper_toString(vEx));
}
}
/// <summary>
/// A missing path or a path that is not a regular file raises an error. The size comes from
/// RandomAccessFile.length, and every failure is reported as code 106.
/// </summary>
public static long getFileSize(java.io.File aFile)
{
try{
if(!aFile.exists())
throw new java.lang.Exception("does not exist");
if(!aFile.isFile())
throw new java.lang.Exception("does not a file");
java.io.RandomAccessFile vData = new java.io.RandomAccessFile(aFile, "r");
long vRetour = vData.length();
vData.close();
return vRetour;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(106, java.lang.Throwable.instancehelper_toString(vErr));
}
}
/// <summary>
/// Returns true for any existing path, folder included, because exists() alone decides the result.
/// </summary>
public static bool isFileExist(java.io.File aFilePath)
{
return ((aFilePath.exists()) || (aFilePath.isFile()))?true:false;
}
/// <summary>
/// Likewise returns true when the path is an existing regular file.
/// </summary>
public static bool isFolderExist(java.io.File aFolderPath)
{
return ((aFolderPath.exists()) || (aFolderPath.isDirectory()))?true:false;
}
/// <summary>
/// Top level only: the walker adds files and skips subfolders because recursion is off.
/// </summary>
public static java.util.ArrayList listFiles(java.io.File aFolderPath, string aFileFilter, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
global::com.lornetro.util.CFileFilter vFileFilter = null;
if((aFileFilter != null) && (java.lang.String.instancehelper_length(aFileFilter) > 0))
vFileFilter = new com.lornetro.util.CFileFilter(aFileFilter, aDisplay);
return listFilesRecursive(aFolderPath, false, vFileFilter);
}
/// <summary>
/// A null or missing folder throws code 201 before the walk starts. The walk is depth-first: a
/// subfolder's files are inserted where the subfolder appears in the listing. Folders themselves
/// are never added.
/// </summary>
private static java.util.ArrayList listFilesRecursive(java.io.File aFolderPath, bool aRecursive, global::com.lornetro.util.CFileFilterImpl aFileFilter)
{
int vRecursif = aRecursive == true?1:0;
if(aFolderPath == null)
throw new com.lornetro.util.CFacilitiesException(201, "FolderPath is null");
if(!aFolderPath.exists())
throw new com.lornetro.util.CFacilitiesException(201, com.lornetro.util.CStringFacilities.toStringDescr("folder does not exist", aFolderPath.toString()));
try{
java.util.ArrayList vFiles = new java.util.ArrayList();
// The filter is cast to CFileFilter for the listFiles call; a null filter lists every entry.
java.io.File[] vTabFile = aFolderPath.listFiles((com.lornetro.util.CFileFilter)aFileFilter);
int vTabSize = vTabFile.Length;
for(int vIndex = 0; vIndex < vTabSize; vIndex++)
{
if(!vTabFile[vIndex].isDirectory())
{
vFiles.add(vTabFile[vIndex]);
}else{
if(vRecursif != 0)
{
vFiles.addAll(listFilesRecursive(vTabFile[vIndex], vRecursif != 0, aFileFilter));
}
}
}
return vFiles;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(201, java.lang.Throwable.instancehelper_toString(vErr));
}
}
public static java.util.ArrayList listFilesRecursive(java.io.File aFolderPath, string aFileFilter, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
global::com.lornetro.util.CFileFilter vFileFilter = null;
if((aFileFilter != null) && (java.lang.String.instancehelper_length(aFileFilter) > 0))
vFileFilter = new com.lornetro.util.CFileFilter(aFileFilter, aDisplay);
return listFilesRecursive(aFolderPath, true, vFileFilter);
}
/// <summary>
/// Returns immediate subfolders only, unfiltered. It does not recurse and skips regular files.
/// </summary>
public static java.util.ArrayList listFolders(java.io.File aFolderPath)
{
if(aFolderPath == null)
throw new com.lornetro.util.CFacilitiesException(201, "aFolderPath==null");
if(!aFolderPath.exists())
throw new com.lornetro.util.CFacilitiesException(201, com.lornetro.util.CStringFacilities.toStringDescr("folder does not exist", aFolderPath.toString()));
try{
java.util.ArrayList vFiles = new java.util.ArrayList();
java.io.File[] vTabFile = aFolderPath.listFiles();
int vTabSize = vTabFile.Length;
for(int vIndex = 0; vIndex < vTabSize; vIndex++)
{
if(vTabFile[vIndex].isDirectory())
{
vFiles.add(vTabFile[vIndex]);
}
}
return vFiles;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(201, java.lang.Throwable.instancehelper_toString(vErr));
}
}
/// <summary>
/// Returns what setLastModified reports. The time is milliseconds since the epoch, and a negative
/// value makes java.io throw, which is reported as code 108.
/// </summary>
public static bool setFileLastModified(java.io.File aFile, long aTimeStamp)
{
try{
return (aFile.setLastModified(aTimeStamp))?true:false;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(108, java.lang.Throwable.instancehelper_getMessage(vErr));
}
}
/// <summary>
/// Top-level files only; subfolders are skipped and their timestamps are left unchanged.
/// </summary>
public static java.util.ArrayList setFilesLastModified(java.io.File aFolder, string aFileFilter, long aTimeStamp, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
global::com.lornetro.util.CFileFilter vFileFilter = null;
if((aFileFilter != null) && (java.lang.String.instancehelper_length(aFileFilter) > 0))
vFileFilter = new com.lornetro.util.CFileFilter(aFileFilter, aDisplay);
return setFilesLastModifiedRecursive(aFolder, false, vFileFilter, aTimeStamp);
}
/// <summary>
/// Returns the entries whose timestamp was changed. A subfolder is stamped and listed only when at
/// least one entry beneath it was updated, and it precedes its own contents in the result.
/// </summary>
private static java.util.ArrayList setFilesLastModifiedRecursive(java.io.File aFolderPath, bool aRecursive, global::com.lornetro.util.CFileFilter aFileFilter, long aTimeStamp)
{
int vRecursif = aRecursive == true?1:0;
try{
java.util.ArrayList vFiles = new java.util.ArrayList();
java.io.File[] vTabFile = aFolderPath.listFiles(aFileFilter);
int vTabSize = vTabFile.Length;
for(int vIndex = 0; vIndex < vTabSize; vIndex++)
{
java.io.File vFile = vTabFile[vIndex];
if(!vFile.isDirectory())
{
if(vFile.setLastModified(aTimeStamp))
vFiles.add(vFile);
}else{
if(vRecursif != 0)
{
java.util.ArrayList vRFiles = setFilesLastModifiedRecursive(vFile, vRecursif != 0, aFileFilter, aTimeStamp);
if(vRFiles.size() > 0)
{
if(vFile.setLastModified(aTimeStamp)) vFiles.add(vFile);
vFiles.addAll(vRFiles);
}
}
}
}
return vFiles;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(108, java.lang.Throwable.instancehelper_getMessage(vErr));
}
}
public static java.util.ArrayList setFilesLastModifiedRecursive(java.io.File aFolder, string aFileFilter, long aTimeStamp, global::com.lornetro.util.IFileFilterDisplay aDisplay)
{
global::com.lornetro.util.CFileFilter vFileFilter = null;
if((aFileFilter != null) && (java.lang.String.instancehelper_length(aFileFilter) > 0))
vFileFilter = new com.lornetro.util.CFileFilter(aFileFilter, aDisplay);
return setFilesLastModifiedRecursive(aFolder, true, vFileFilter, aTimeStamp);
}
/// <summary>
/// Encodes the characters with aCharset and then replaces the file. Encoding errors and errors from
/// the inner write are both reported as code 104, using the localized message.
/// </summary>
public static void putFileData(java.io.File aFileOut, char[] aBuffer, string aCharset)
{
try{
putFileData(aFileOut, java.lang.String.instancehelper_getBytes(new string(aBuffer), aCharset));
}catch(global::System.Exception vEx){
throw new com.lornetro.util.CFacilitiesException(104, java.lang.Throwable.instancehelper_getLocalizedMessage(vEx));
}
}
/// <summary>
/// Replaces the file: any existing file is deleted before a new output stream is opened. A null
/// buffer leaves an empty file. Failures are reported as code 104.
/// </summary>
public static void putFileData(java.io.File aFileOut, byte[] aBuffer)
{
try{
if(aFileOut.exists())
aFileOut.delete();
java.io.FileOutputStream vFileOut = getFileOutputStream(aFileOut);
if(aBuffer != null)
{
vFileOut.write(aBuffer);
}
vFileOut.close();
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(104, java.lang.Throwable.instancehelper_getMessage(vErr));
}
}
public static void putFileData(java.io.File aFileOut, char[] aBuffer)
{
putFileData(aFileOut, aBuffer, sCurrentCharset);
}
public static void putFileData(java.io.File aFileOut, string aBuffer)
{
putFileData(aFileOut, aBuffer, sCurrentCharset);
}
/// <summary>
/// The error text starts with the exception's class name from CStringFacilities.getClasseName,
/// followed by its localized message.
/// </summary>
public static void putFileData(java.io.File aFileOut, string aBuffer, string aCharset)
{
try{
putFileData(aFileOut, java.lang.String.instancehelper_getBytes(aBuffer, aCharset));
}catch(global::System.Exception vErr){
string vClasseName = com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(vErr));
throw new com.lornetro.util.CFacilitiesException(104, new java.lang.StringBuilder().append(vClasseName).append(' ').append(java.lang.Throwable.instancehelper_getLocalizedMessage(vErr)).toString());
}
}
public static bool addFolder(string aFolderPath)
{
return addFolder((new java.io.File(aFolderPath)));
}
/// <summary>
/// Returns true without creating anything when the path already exists, even as a regular file,
/// because isFolderExist accepts any existing path. Otherwise mkdirs also creates missing parents.
/// A SecurityException gives false.
/// </summary>
public static bool addFolder(java.io.File aFolderPath)
{
try{
if(isFolderExist(aFolderPath))
return true;
return (aFolderPath.mkdirs())?true:false;
}catch(java.lang.SecurityException){
return false;
}
}
public static bool delFile(string aFilePath)
{
return delFile((new java.io.File(aFilePath)));
}
/// <summary>
/// Returns what delete() itself returned when no exception occurs. It also returns false on a
/// SecurityException. Any other error is reported as code 107.
/// </summary>
public static bool delFile(java.io.File aFile)
{
try{
return aFile.delete();
}catch(java.lang.SecurityException){
return false;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(107, java.lang.Throwable.instancehelper_getMessage(vErr));
}
}
/// <summary>
/// FileNotFoundException is an IOException, so a missing or unopenable file is reported as code
/// 102.
/// </summary>
public static java.io.FileInputStream getFileInputStream(java.io.File aFileIn)
{
try{
return new java.io.FileInputStream(aFileIn);
}catch(java.io.IOException vErr){
throw new com.lornetro.util.CFacilitiesException(102, java.lang.Throwable.instancehelper_getMessage(vErr));
}
}
public static java.io.FileOutputStream getFileOutputStream(java.io.File aFileOut)
{
try{
return new java.io.FileOutputStream(aFileOut);
}catch(java.io.IOException vErr){
throw new com.lornetro.util.CFacilitiesException(102, java.lang.Throwable.instancehelper_getMessage(vErr));
}
}
/// <summary>
/// Overwrites aLen bytes starting at aPos without truncating what follows; a negative aPos means
/// the current end, which appends. Example: for a 10-byte file with aPos -1, writing starts at
/// offset 10. A null or empty buffer returns without touching or creating the file. The data is
/// synced before close, and failures are reported as code 104.
/// </summary>
public static void writeInFile(java.io.File aFileOut, long aPos, byte[] aBuffer, int aOffset, int aLen)
{
if((aBuffer != null) && (aBuffer.Length > 0))
{
try{
java.io.RandomAccessFile vOut = new java.io.RandomAccessFile(aFileOut, "rw");
if(aPos < 0L)
aPos = vOut.length();
// A freshly opened RandomAccessFile already points at offset 0, so no seek is needed there.
if(aPos > 0L)
vOut.seek(aPos);
vOut.write(aBuffer, aOffset, aLen);
vOut.getFD().sync();
vOut.close();
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(104, java.lang.Throwable.instancehelper_getLocalizedMessage(vErr));
}
}}
public static void writeInFile(java.io.File aFileOut, long aPos, byte[] aBuffer)
{
writeInFile(aFileOut, aPos, aBuffer, 0, aBuffer.Length);
}
/// <summary>
/// Encodes the text with aCharset and appends it at the end of the file through the byte overload,
/// without adding a separator.
/// </summary>
public static void writeInFile(java.io.File aFileOut, string aBuffer, string aCharset)
{
try{
writeInFile(aFileOut, java.lang.String.instancehelper_getBytes(aBuffer, aCharset));
}catch(global::System.Exception vErr){
string vClasseName = com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(vErr));
throw new com.lornetro.util.CFacilitiesException(104, new java.lang.StringBuilder().append(vClasseName).append(' ').append(java.lang.Throwable.instancehelper_getLocalizedMessage(vErr)).toString());
}
}
/// <summary>
/// Seeks to the end, writes the slice and then LINE_SEPARATOR, so each call adds one line. Unlike
/// writeInFile it does not sync before closing, and failures are reported as code 105.
/// </summary>
public static void appendFileData(java.io.File aFileOut, byte[] aBuffer, int aOffset, int aLen)
{
try{
java.io.RandomAccessFile vFile = new java.io.RandomAccessFile(aFileOut, "rw");
vFile.seek(vFile.length());
vFile.write(aBuffer, aOffset, aLen);
vFile.write(LINE_SEPARATOR);
vFile.close();
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(105, java.lang.Throwable.instancehelper_toString(vErr));
}
}
public static void appendFileData(java.io.File aFileOut, byte[] aBuffer)
{
appendFileData(aFileOut, aBuffer, 0, aBuffer.Length);
}
/// <summary>
/// Encoding errors and errors from appendFileData are both rethrown as code 105.
/// </summary>
internal static void appendFileDataString(java.io.File aFileOut, string aBuffer, string aEncoding)
{
try{
byte[] vBuffer = java.lang.String.instancehelper_getBytes(aBuffer, aEncoding);
appendFileData(aFileOut, vBuffer);
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(105, java.lang.Throwable.instancehelper_toString(vErr));
}
}
public static void putFileData(string aFilePath, string aBuffer)
{
putFileData(aFilePath, aBuffer, sCurrentCharset);
}
/// <summary>
/// The tail starts at a byte offset, so with a multi-byte charset its first character may be a
/// partial sequence. Any failure becomes code 110.
/// </summary>
public static string tailFileDataString(java.io.File aFileIn, int aSize, string aCharset)
{
try{
return java.lang.String.newhelper(tailFileData(aFileIn, aSize), aCharset);
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(110, java.lang.Throwable.instancehelper_toString(vErr));
}
}
/// <summary>
/// Returns the last aSize bytes, or the whole file if it is shorter; a non-positive aSize means
/// 32000. Example: for a 50000-byte file with aSize 0, reading starts at offset 18000 and 32000
/// bytes come back. A 500-byte file comes back whole. Failures are reported as code 101.
/// </summary>
public static byte[] tailFileData(java.io.File aFileIn, int aSize)
{
if(aSize <= 0)
aSize = 32000;
try{
java.io.RandomAccessFile vFile = new java.io.RandomAccessFile(aFileIn, "r");
long vTotal = vFile.length();
long vStart = 0L;
if(vTotal > aSize)
{
vStart = vTotal - aSize;
vFile.seek(vStart);
}else{
aSize = new java.lang.Long(vTotal).intValue();
}
byte[] vData = new byte[aSize];
vFile.readFully(vData);
vFile.close();
return vData;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(101, java.lang.Throwable.instancehelper_toString(vErr));
}
}
/// <summary>
/// Returns whether the first createNewFile made a new file. When the file already existed and
/// aForceNewFile is true, it is deleted and created again empty, yet the result stays false. The
/// second createNewFile result is not checked.
/// </summary>
public static bool createEmptyFile(java.io.File aFileOut, bool aForceNewFile)
{
int vForce = aForceNewFile == true?1:0;
try{
int vBool = aFileOut.createNewFile()?1:0;
if(vBool == 0 && vForce != 0)
{
// A deletion error surfaces from delFile as code 107 and is rethrown unchanged by the first catch
// below.
delFile(aFileOut);
aFileOut.createNewFile();
}
return vBool != 0;
}catch(com.lornetro.util.CFacilitiesException){
throw;
}catch(global::System.Exception vErr){
throw new com.lornetro.util.CFacilitiesException(104, java.lang.Throwable.instancehelper_getLocalizedMessage(vErr));
}
}
}}
