/*
 * Seven string getters that describe one remote call: identifiers, pool alias and id, user,
 * password and language.
 */
using IKVM.Attributes;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public interface ICallRemoteInfos
	{
		string getId();

		string getPoolAlias();

		string getSpgmId();

		string getCodeUser();

		string getPass();

		string getLang();

		string getPoolId();
	}
}
