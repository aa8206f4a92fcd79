/*
 * Declares deep copying, with covariant T so an ICopyable<Derived> can serve as ICopyable<Base>.
 */
namespace SeldaNix.MediaClient.DTOs
{
   public interface ICopyable<out T>
   {
      T DeepCopy();
   }
}
