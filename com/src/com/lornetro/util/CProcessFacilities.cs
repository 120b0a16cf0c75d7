/*
 * Turns a command line into an argument array, runs it as a child process through the Java
 * runtime, and returns what the process wrote to standard output. Splitting treats spaces inside
 * double quotes as part of one argument. Every lauchCommand overload funnels into the array form.
 * That form starts the process and polls until it exits, draining its output and error streams as
 * it goes. A nonzero exit becomes a CFacilitiesException with code 302 that carries the captured
 * text and a dump of the command.
 */
using System;
namespace com.lornetro.util{
	public class CProcessFacilities{
		/// <summary>
		/// Returns the tokens of tokenizeCommand as an array, and an empty array for null or empty
		/// input; e.g. cc -o "a b" yields three entries, the last still wrapped in its quotes.
		/// </summary>
		public static String[] tabulizeCommand(String aCmd){
			if(aCmd == null || aCmd.Length == 0){
				return new String[0];
			}
			java.util.StringTokenizer stringTokenizer = tokenizeCommand(aCmd);
			String[] stringTab = new String [stringTokenizer.countTokens()];
			// Starts at -1 so the increment before each store puts the first token in slot 0; the
			// array was sized by countTokens, so every token has a slot.
			int index = -1;
			while(stringTokenizer.hasMoreTokens()){
				index ++;
				stringTab[index] = stringTokenizer.nextToken();
			}
			return stringTab;
		}
		
		/// <summary>
		/// Core launcher: returns the child's standard output when it exits with code 0. It throws
		/// code 301 when the array is empty or the process cannot be started, and code 302 for any
		/// failure after that.
		/// </summary>
		public static String lauchCommand(CTraceFacility aTraceFacility, String[] aTabCmd){
			if(aTraceFacility != null) aTraceFacility.trace(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CProcessFacilities).TypeHandle), 1, ".lauchCompil:\tbegin");
			if(aTabCmd == null || aTabCmd.Length == 0){
				throw new CFacilitiesException(301, "command empty");
			}
	
			java.lang.Runtime runtime  = java.lang.Runtime.getRuntime();
			java.lang.Process process = null;
			
			java.io.BufferedInputStream compilOut = null;
			java.io.BufferedInputStream compilError = null;

			// A failure while starting the process or wrapping its streams destroys any process
			// already created before reporting code 301.
			try{
				/*We throw significant exception to user. */
				process = runtime.exec(aTabCmd);
				compilOut = new java.io.BufferedInputStream(process.getInputStream());
				compilError = new java.io.BufferedInputStream(process.getErrorStream());

			}catch(java.lang.Exception e){
				if(process != null){
					process.destroy();
				}
				throw new CFacilitiesException(301, e.toString());
			}
		
			try{
				/*We throw significant exception to user. */
				String outputRt = waitFor(aTraceFacility, process, compilOut, compilError);
				if(aTraceFacility != null) aTraceFacility.trace(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CProcessFacilities).TypeHandle), 9, outputRt);
				return outputRt;
			}catch(System.Exception e){
				java.lang.StringBuilder sb = new java.lang.StringBuilder();
				sb.append( "\nCOMMAND:\n").append('\n');
				sb.append(dumpTabCmd(aTabCmd)).append('\n');
				sb.append(java.lang.Throwable.instancehelper_getMessage(e));

				if(aTraceFacility != null) aTraceFacility.trace(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CProcessFacilities).TypeHandle), 0, sb.toString());
				throw new CFacilitiesException(302, sb.toString());
			}
		}
		
		/// <summary>
		/// A flag toggled at each double quote tracks whether the scan is inside quotes; spaces
		/// outside quotes become '|' and the text is tokenized on '|'. Quote characters stay in the
		/// tokens, and runs of spaces give no empty tokens because StringTokenizer skips empty
		/// ones.
		/// </summary>
		public static java.util.StringTokenizer tokenizeCommand(String aCmd) {
			if(aCmd == null || aCmd.Length == 0){
				return new java.util.StringTokenizer("");
			}
	
			int len = aCmd.Length;
			char[] charTab = new char[len];
			java.lang.String.instancehelper_getChars(aCmd, 0, len, charTab, 0);
			int localCounter = 0;
			for(int i=0; i<len; i++){
				int c = charTab[i];
				if(c == '"'){
					localCounter = localCounter != 0 ? 0 : 1;
					continue;
				}
				if(c == ' '){
					if(localCounter == 0) charTab[i] = '|';
				}
			}
			return new java.util.StringTokenizer(new String(charTab), "|");
		}

		/// <summary>
		/// exitValue throws IllegalThreadStateException while the child is still running, so the
		/// loop sleeps 50 ms and retries. Each round first appends whatever bytes both streams have
		/// available, so output is collected while the child runs rather than only at the end.
		/// </summary>
		private static String waitFor(CTraceFacility aTraceFacility, java.lang.Process aProcess, java.io.BufferedInputStream aCompilOut, java.io.BufferedInputStream aCompilError){
			if(aTraceFacility != null) aTraceFacility.trace(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CProcessFacilities).TypeHandle), 9, ".waitFor");
			int waitForReturn = -1;
			java.lang.StringBuilder errorMsg = new java.lang.StringBuilder();
			java.lang.StringBuilder compilOutputBuffer = new java.lang.StringBuilder();
			java.lang.StringBuilder compilErrorBuffer = new java.lang.StringBuilder();
			int counter = 0;
			
			while(counter == 0){
				try{
					readAllStream(compilOutputBuffer, aCompilOut);
					readAllStream(compilErrorBuffer, aCompilError);
					waitForReturn = aProcess.exitValue();
					counter = 1;
				}catch(java.lang.IllegalThreadStateException){
					try{
						java.lang.Thread.sleep(50);
					}catch(java.lang.InterruptedException){
					}
				}
			}
			/*Output */
			readAllStream(compilOutputBuffer, aCompilOut);
			readAllStream(compilErrorBuffer, aCompilError);
			
			/*Erro are stack on errorBuffer */
			if(waitForReturn != 0){
				// For a nonzero exit such as 1, the message starts with RESULT:1, followed by
				// ERROR and OUT sections only when those buffers are non-empty.
				errorMsg.append("\nRESULT:").append(new java.lang.Integer(waitForReturn).toString()).append('\n');
			}
			if(compilErrorBuffer.length() > 0){
				errorMsg.append("\nERROR:").append('\n');
				errorMsg.append(compilErrorBuffer.toString()).append('\n');
			}

			if(compilOutputBuffer.length() > 0){
				errorMsg.append("\nOUT:").append('\n');
				errorMsg.append(compilOutputBuffer.toString()).append('\n');
			}
			
			if(waitForReturn != 0){
				throw new CFacilitiesException(302, errorMsg.toString());
			}
			// On exit code 0 only standard output is returned; anything the child wrote to its
			// error stream is dropped.
			return compilOutputBuffer.toString();
		}
		
		/// <summary>
		/// Formats the arguments for an error message: one starting with '-' is followed by a space
		/// and any other by a newline. For example, {cc, -o, out} gives cc, newline, -o out,
		/// newline, keeping a flag on the same line as its value.
		/// </summary>
		private static String dumpTabCmd(String[] aTabCmd){
			java.lang.StringBuilder commandLine = new java.lang.StringBuilder();
			
			int tabLen = aTabCmd.Length;
			if(tabLen > 0){
			for(int i=0; i<tabLen; i++){
				String c = aTabCmd[i];
				char cSep;
				if(c[0] == '-'){
					cSep = ' ';
				} else {
					cSep = '\n';
				}
				commandLine.append(c).append(cSep);
			}}
			return commandLine.toString();
		}
		
		/// <summary>
		/// Reads only as many bytes as available() reports, so it does not wait for more input, and
		/// decodes them with the default charset. A failure appends an error marker to the buffer
		/// instead of throwing, so the marker shows up in the returned or reported text.
		/// </summary>
		private static void readAllStream(java.lang.StringBuilder aSB, java.io.BufferedInputStream aStream){
			int available = 0;
			try{
				available = aStream.available();
				if(available > 0){
					byte[] tab = new byte[available];
					aStream.read(tab, 0, available);
					aSB.append(java.lang.String.newhelper(tab));
				}
			}catch(System.Exception e){
				aSB.append("readAllStream Err:[").append(java.lang.Throwable.instancehelper_getMessage(e)).append(']');
			}
		}

		public static String lauchCommand(String aCmd)
			{
				return lauchCommand((CTraceFacility)null, tabulizeCommand(aCmd));
			}

		public static String lauchCommand(CTraceFacility aTraceFacility, String aCmd)
			{
				return lauchCommand(aTraceFacility, tabulizeCommand(aCmd));
			}

		/// <summary>
		/// Same splitting as tabulizeCommand, but collected into a Vector; null or empty input
		/// gives an empty Vector.
		/// </summary>
		public static java.util.Vector vectorizeCommand(String aCmd)
			{
				java.util.Vector cmdVector = new java.util.Vector();
				if(aCmd == null || aCmd.Length == 0)
				{
					return cmdVector;
				}
				java.util.StringTokenizer toknize = tokenizeCommand(aCmd);
				while(toknize.hasMoreTokens())
				{
					cmdVector.addElement(toknize.nextToken());
				}
				return cmdVector;
			}

		public static String lauchCommand(java.util.Vector aVectorCmd)
			{
				return lauchCommand((CTraceFacility)null, CStringFacilities.tabulizeStringVector(aVectorCmd));
			}

		public static String lauchCommand(CTraceFacility aTraceFacility, java.util.Vector aVectorCmd)
			{
				return lauchCommand(aTraceFacility, CStringFacilities.tabulizeStringVector(aVectorCmd));
			}

		public static String lauchCommand(String[] aTabCmd)
			{
				return lauchCommand((CTraceFacility)null, aTabCmd);
			}
	}
}
