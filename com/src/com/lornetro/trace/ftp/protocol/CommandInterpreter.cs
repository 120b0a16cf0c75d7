/*
 * Turns a command event into a call on the owning FTPProtocol. interpretCommand copies the event's
 * name, parameters and remote flag into fields, then compares the name against a fixed chain of
 * strings. It calls the matching protocol method with arguments taken from the Vector by position,
 * passing the remote flag to the methods that accept one. A name with no match prints a line to
 * standard output and nothing else happens. The fields keep the last event's values between calls,
 * so concurrent calls on one instance share and overwrite them.
 */
using System.Runtime.CompilerServices;
using System;
using IKVM.Attributes;

namespace com.lornetro.trace.ftp.protocol
{
	
	
	public class CommandInterpreter : java.lang.Object
	{
		/// <summary>
		/// Keeps the protocol object that receives every dispatched call; the constructor does not
		/// check it for null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 105, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CommandInterpreter(FTPProtocol parent)
		{
			this.parent = parent;
		}
		
		/// <summary>
		/// Each branch reads only the parameter positions its command needs, so the Vector must
		/// hold at least that many strings or elementAt throws. abort, disconnect, getStatus,
		/// fileList and getCurrentDir never touch parameters, so only these work with a null
		/// Vector.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 131, 162, 109, 109, 237, 69, 115, 
			145, 115, 159, 9, 115, 159, 9, 115, 
			127, 0, 43, 171, 179, 159, 20, 179, 
			127, 0, 114, 114, 235, 61, 235, 73, 
			115, 159, 9, 115, 157, 115, 145, 115, 
			151, 115, 152, 115, 159, 8, 115, 151, 
			115, 151, 115, 145, 115, 127, 0, 43, 
			171, 115, 159, 9, 115, 159, 9, 115, 
			159, 3, 115, 151, 115, 159, 9, 115, 
			157, 115, 127, 0, 49, 171, 115, 127, 
			0, 49, 168, 115, 191, 0, 223, 13
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void interpretCommand(com.lornetro.trace.ftp.@event.CommandEvent cevent)
		{
			// Stored in fields rather than locals, so any value set earlier through setCommand is
			// overwritten here.
			command = cevent.getCommand();
			parameters = cevent.getParameters();
			remote = cevent.isRemote();
			// The comparison is exact and case-sensitive, so "Abort" falls through every branch to
			// the unrecognized-command message.
			if (java.lang.String.instancehelper_equals(command, "abort"))
			{
				parent.abort();
			}
			else
			{
				if (java.lang.String.instancehelper_equals(command, "changeDir"))
				{
					parent.changeDir((string)parameters.elementAt(0), remote);
				}
				else
				{
					if (java.lang.String.instancehelper_equals(command, "changeDir&list"))
					{
						parent.changeDirList((string)parameters.elementAt(0), remote);
					}
					else
					{
						if (java.lang.String.instancehelper_equals(command, "configureSocks"))
						{
							// Two strings, element 0 then element 1; their meaning is left to
							// configureSocks.
							parent.configureSocks((string)parameters.elementAt(0), (string)parameters.elementAt(1));
						}
						else
						{
							if (java.lang.String.instancehelper_equals(command, "connect"))
							{
								parent.connect((string)parameters.elementAt(0), (string)parameters.elementAt(1));
							}
							else
							{
								if (java.lang.String.instancehelper_equals(command, "connect&login"))
								{
									// Four strings passed in Vector order. With fewer than four
									// elements, elementAt throws while the arguments are built,
									// before connectLogin runs.
									parent.connectLogin((string)parameters.elementAt(0), (string)parameters.elementAt(1), (string)parameters.elementAt(2), (string)parameters.elementAt(3));
								}
								else
								{
									if (java.lang.String.instancehelper_equals(command, "deleteFile"))
									{
										parent.deleteFile((string)parameters.elementAt(0), remote);
									}
									else
									{
										if (java.lang.String.instancehelper_equals(command, "deleteFile&list"))
										{
											// List variants hand over the whole Vector, so the
											// protocol method, not this class, decides which
											// entries it uses.
											parent.deleteFileList(parameters, remote);
										}
										else
										{
											if (java.lang.String.instancehelper_equals(command, "disconnect"))
											{
												parent.disconnect();
											}
											else
											{
												// fileList and getCurrentDir are matched here
												// although CommandEvent defines no constants for
												// them.
												if (java.lang.String.instancehelper_equals(command, "fileList"))
												{
													parent.fileList(remote);
												}
												else
												{
													if (java.lang.String.instancehelper_equals(command, "getCurrentDir"))
													{
														parent.getCurrentDir(remote);
													}
													else
													{
														if (java.lang.String.instancehelper_equals(command, "getFile"))
														{
															// The name goes through String.toString first. This
															// call takes no remote flag, unlike deleteFile,
															// makeDir or rename.
															parent.getFile(java.lang.String.instancehelper_toString((string)parameters.elementAt(0)));
														}
														else
														{
															if (java.lang.String.instancehelper_equals(command, "getFile&list"))
															{
																parent.getFileList(parameters);
															}
															else
															{
																if (java.lang.String.instancehelper_equals(command, "getStatus"))
																{
																	parent.status();
																}
																else
																{
																	if (java.lang.String.instancehelper_equals(command, "login"))
																	{
																		parent.login((string)parameters.elementAt(0), (string)parameters.elementAt(1));
																	}
																	else
																	{
																		if (java.lang.String.instancehelper_equals(command, "makeDir&list"))
																		{
																			parent.makeDirList((string)parameters.elementAt(0), remote);
																		}
																		else
																		{
																			if (java.lang.String.instancehelper_equals(command, "makeDir"))
																			{
																				parent.makeDir((string)parameters.elementAt(0), remote);
																			}
																			else
																			{
																				if (java.lang.String.instancehelper_equals(command, "putFile"))
																				{
																					parent.putFile((string)parameters.elementAt(0));
																				}
																				else
																				{
																					if (java.lang.String.instancehelper_equals(command, "putFile&list"))
																					{
																						parent.putFileList(parameters);
																					}
																					else
																					{
																						if (java.lang.String.instancehelper_equals(command, "removeDir"))
																						{
																							parent.removeDir((string)parameters.elementAt(0), remote);
																						}
																						else
																						{
																							if (java.lang.String.instancehelper_equals(command, "remove&list"))
																							{
																								parent.removeList(parameters, remote);
																							}
																							else
																							{
																								if (java.lang.String.instancehelper_equals(command, "rename"))
																								{
																									// Elements 0 and 1 are passed in that order, along
																									// with the remote flag.
																									parent.rename((string)parameters.elementAt(0), (string)parameters.elementAt(1), remote);
																								}
																								else
																								{
																									if (java.lang.String.instancehelper_equals(command, "rename&list"))
																									{
																										parent.renameList((string)parameters.elementAt(0), (string)parameters.elementAt(1), remote);
																									}
																									else
																									{
																										if (java.lang.String.instancehelper_equals(command, "setType"))
																										{
																											// Only element 0 is used; any further elements are
																											// ignored.
																											parent.setType((string)parameters.elementAt(0));
																										}
																										else
																										{
																											// Names such as lGetFile, rPutFile, system, passive,
																											// quote, site and list end up here. Nothing is
																											// thrown, and the event has no other effect.
																											java.lang.System.@out.println("unrecognized command: " + command);
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Only sets the field. interpretCommand reassigns command from its event before comparing,
		/// so this value never decides a dispatch.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 104, 162, 104
		})]
		public virtual void setCommand(string command)
		{
			this.command = command;
		}

        /// <summary>
        /// Last command name seen; it stays in the field after interpretCommand returns.
        /// </summary>
        private string command;
		
		[Signature("Ljava/util/Vector<Ljava/lang/String;>;")]
		private java.util.Vector parameters;
		
		private bool remote;
		
		private FTPProtocol parent;
	}
}
