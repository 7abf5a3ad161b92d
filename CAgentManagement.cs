/*
 * Hands out one shared CAgentManagement, created on the first call to Instance, and follows the
 * standard dispose pattern, whose managed cleanup step is empty.
 */
using System;
using System.Runtime.InteropServices;


class CAgentManagement : IDisposable
{
    public OBMEVAN.Access.UserMainControl u_Control;
    public static CAgentManagement m_pAgentManager;

    private void DisposeManaged()
    {
    }

    public int InitAgent()
    {
        int iResult = 0;
        return iResult;
    }

    public static CAgentManagement Instance()
    {
        // The creation flag is kept in Module1 rather than here, so clearing it there makes the
        // next call build and store a new instance.
        if (!Module1.m_bCreateInstance)
        {
            m_pAgentManager = new CAgentManagement();
            Module1.m_bCreateInstance = true;
        }
        return m_pAgentManager;
    }

    private CAgentManagement()
    {}

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DisposeManaged();
        }
    }

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

}
