/*
 * The coclass interface of the type library. CoClass names BPOS1LibClass, so managed code may
 * write new BPOS1Lib() and the compiler creates BPOS1LibClass instead. It adds no members of its
 * own: it shares the IID of IBPOS1Lib and every call goes through that interface.
 */
using System.Runtime.InteropServices;

namespace ECRCommXLib
{
    [ComImport]
    [Guid("D7286B6D-C803-46B8-8A34-655BC2ED9C81")]
    [CoClass(typeof(BPOS1LibClass))]
    public interface BPOS1Lib : IBPOS1Lib
    {
    }
}
